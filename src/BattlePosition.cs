/*
 * Builds a 17 by 17 grid of battle cells, each keeping its integer indices and a world position on
 * the y = 0 plane, shifted by 8 so the grid is centred on the origin.
 */
using UnityEngine;

[Version("v4")]
public class BattlePosition
{
        int m_x;
        int m_y;
        Vector3 m_position;

        public BattlePosition(int x, int y)
        {
                m_x = x;
                m_y = y;
                // Example: cell (0, 16) maps to (-8, 0, 8), and cell (8, 8) maps to the origin.
                m_position = new Vector3(x - 8, 0, y - 8);
        }

        public static BattlePosition[,] MakeGrid()
        {
                var grid = new BattlePosition[17, 17];
                for (int i = 0; i < 17; i++)
                {
                        for (int j = 0; j < 17; j++)
                        {
                                var pos = new BattlePosition(i, j);
                                grid[i, j] = pos;
                        }
                }
                return grid;
        }

        public int x
        {
                get { return m_x; }
        }

        public int y
        {
                get { return m_y; }
        }

        public Vector3 position
        {
                get { return m_position; }
        }
}
