// Stands in for the Unity engine's tilemaps: tiles kept by cell, cells one world unit wide.
using System;
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object
    {
    }

    public class Tilemap : Component
    {
        Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();

        public Vector3Int WorldToCell(Vector3 position)
        {
            return new Vector3Int((int)Math.Floor(position.x), (int)Math.Floor(position.y), (int)Math.Floor(position.z));
        }

        public TileBase GetTile(Vector3Int position)
        {
            TileBase tile;
            tiles.TryGetValue(position, out tile);
            return tile;
        }

        public void SetTile(Vector3Int position, TileBase tile)
        {
            tiles[position] = tile;
        }
    }
}
