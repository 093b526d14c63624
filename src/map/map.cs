/*
 * Holds a level layout as a 10 by 13 grid of tile ids, where 0 means empty, plus the tile
 * templates for those ids. jiadmapEs turns the grid into one cloned MapElement per filled cell,
 * keyed by that cell's position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;

namespace tankTest.map
{
    class Map
    {
        /// <summary>
        /// Static, so the three-argument constructor replaces the templates for every Map instance.
        /// </summary>
        public static Dictionary<int, MapElement> mapElement = new Dictionary<int, MapElement>();
        public Texture2D texture2dSurface;
        public Dictionary<string, MapElement> dmapEs = new Dictionary<string, MapElement>();
        public int[,] map = new int[10, 13];

        public Map()
        {

        }

        public Map(Texture2D texture2dSurface, Dictionary<int, MapElement> mapElement, int[,] map)
        {
            this.texture2dSurface = texture2dSurface;
            Map.mapElement = mapElement;
            this.map = map;
        }

        /// <summary>
        /// Keys join row and column digits, so row 2, column 11 gives "211"; rows stay
        /// single-digit, which keeps keys unique. The grid must be at least 10 by 13, every nonzero
        /// id must be in mapElement, and a second call on the same map throws because
        /// Dictionary.Add rejects existing keys.
        /// </summary>
        public void jiadmapEs()
        {
            for (int i = 0; i <= 9; i++)
            {
                for (int j = 0; j <= 12; j++)
                {
                    if(map[i,j]!=0)
                        dmapEs.Add(i.ToString() + j.ToString(), mapElement[map[i, j]].Clone());
                }
            }
        }
    }
}
