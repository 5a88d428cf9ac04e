/*
 * Writes a PlayerData snapshot to a fixed file under Application.persistentDataPath with
 * BinaryFormatter and reads it back, returning null when no file exists.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class SaveLoad 
{
    public static void Save(Player player) 
    {
        BinaryFormatter formatter = new BinaryFormatter();
        // FileMode.Create replaces any earlier save.
        FileStream fileStream = new FileStream(Application.persistentDataPath + "/player.bruh", FileMode.Create);
        PlayerData data = new PlayerData(player);
        formatter.Serialize(fileStream, data);
        fileStream.Close();
    }

    public static PlayerData Load(Player player)
    {
        string path = Application.persistentDataPath + "/player.bruh";
        if (File.Exists(path)) 
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // The binder limits the types the stream may name to PlayerData, its nested plant and
            // item classes, arrays of these, and primitive types; anything else throws.
            formatter.Binder = new PlayerDataBinder();
            FileStream fileStream = new FileStream(path, FileMode.Open);
            PlayerData data = (PlayerData)formatter.Deserialize(fileStream);
            fileStream.Close();
            return data;
        }
        else 
        {
            return null;
        }
    }

    class PlayerDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            // For array types such as plant[] or int[,], the element type is what gets checked.
            Type element = type != null && type.IsArray ? type.GetElementType() : type;
            if (element == typeof(PlayerData) || element == typeof(PlayerData.plant) || element == typeof(PlayerData.item) || (element != null && element.IsPrimitive))
            {
                return type;
            }
            // The exception leaves Load without returning any data.
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
