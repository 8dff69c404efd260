/*
 * Computes a hint sequence of cells to click that solves a sliding-puzzle arrangement. The
 * constructor solves a private copy row by row, then the last two rows column by column, then the
 * last 2×2, calling Place for each small group. Place runs a breadth-first search over the blank's
 * position and the group's positions, replays the shortest click sequence on the copy, and marks
 * the group fixed so later searches route around it. The clicks accumulate in MovePath, and
 * MoveIndex counts the moves reported through OnMiniPictureMove.
 */
using System;
using System.Collections.Generic;

namespace SpellPictureGame
{
    /// <summary>
    /// 提示数据：从当前顺序拼好图片需要依次点击的位置
    /// </summary>
    public class PromptData
    {
        /// <summary>
        /// 依次点击的位置，每一步都在当时空白块的旁边
        /// </summary>
        public int[] MovePath;

        /// <summary>
        /// 当前提示的步数
        /// </summary>
        public int MoveIndex = 0;

        /// <summary>
        /// Side length of the grid.
        /// </summary>
        private int row;
        /// <summary>
        /// Working copy that the solver moves tiles in; the Clone in the constructor keeps it apart
        /// from the caller's array.
        /// </summary>
        private int[] arr;
        /// <summary>
        /// Indexed by tile number, which equals the tile's home position, so placed[p] also tells
        /// whether position p holds a fixed tile.
        /// </summary>
        private bool[] placed;
        /// <summary>
        /// Clicks collected across all Place calls, in order.
        /// </summary>
        private List<int> path = new List<int>();

        /// <summary>
        /// 构造函数，计算移动路径
        /// </summary>
        /// <param name="arrCurrent">每个位置上的图片块编号，最后一个编号为空白块</param>
        public PromptData(int[] arrCurrent)
        {
            this.arr = (int[])arrCurrent.Clone();
            // Rounding guards against a square root landing just under the whole number; 9 cells
            // give 3.
            this.row = (int)Math.Round(Math.Sqrt(arr.Length));
            this.placed = new bool[arr.Length];
            // 逐行放好前面的行，每行最后两块一起放
            for (int r = 0; r < row - 2; r++)
            {
                for (int c = 0; c < row - 2; c++)
                {
                    // Tile numbers equal home positions, so r * row + c names both the tile and
                    // its target cell.
                    Place(r * row + c);
                }
                // The last two tiles of a row are searched for together, e.g. tiles 1 and 2 on a
                // 3×3 board.
                Place(r * row + row - 2, r * row + row - 1);
            }
            // 最后两行逐列放好，每列两块一起放
            for (int c = 0; c < row - 2; c++)
            {
                // Pairs the two cells of each column in the bottom two rows; on 3×3 this is tiles
                // 3 and 6.
                Place((row - 2) * row + c, (row - 1) * row + c);
            }
            // 最后的2*2
            int last = arr.Length - 1;
            // Places the remaining three tiles of the bottom-right 2×2 (on 3×3, tiles 4, 5 and 7),
            // which leaves the last cell as the only place for the blank.
            Place(last - row - 1, last - row, last - 1);
            // 已经拼好时，提示放回最后一块的位置
            if (path.Count == 0)
            {
                // A board already in order produces no clicks, so a solved 3×3 yields a MovePath
                // of just [8].
                path.Add(last);
            }
            this.MovePath = path.ToArray();
        }

        /// <summary>
        /// 移动图片块事件，提示下一步
        /// </summary>
        /// <param name="sender">触发事件对象</param>
        /// <param name="e">触发事件的数据</param>
        public void OnMiniPictureMove(object sender, EventArgs e)
        {
            this.MoveIndex++;
        }

        /// <summary>
        /// 广度优先搜索把这几块移到各自的位置，已放好的块不动
        /// </summary>
        /// <param name="tiles">要放好的图片块编号</param>
        private void Place(params int[] tiles)
        {
            // The tile numbered num - 1 is the blank.
            int num = arr.Length;
            // 状态：空白块的位置和这几块的位置
            int[] state = new int[tiles.Length + 1];
            // Slot 0 holds the blank's position and slot i + 1 the position of tiles[i]. Other
            // tiles are not tracked, since only fixed cells block the blank.
            state[0] = Array.IndexOf(arr, num - 1);
            for (int i = 0; i < tiles.Length; i++)
            {
                state[i + 1] = Array.IndexOf(arr, tiles[i]);
            }
            Dictionary<int, int> parent = new Dictionary<int, int>();
            // -1 marks the start state and ends the walk back through parent.
            parent[Encode(state)] = -1;
            Queue<int[]> queue = new Queue<int[]>();
            queue.Enqueue(state);
            // The goal test runs on the state most recently dequeued, so states are checked in
            // breadth-first order and the first match is a shortest click sequence. If the goal is
            // unreachable, the queue empties and Dequeue throws InvalidOperationException.
            while (!IsPlaced(state, tiles))
            {
                state = queue.Dequeue();
                foreach (int next in Spell.GetCanMove(state[0], row))
                {
                    // Fixed tiles sit at their home cells, so the blank never moves into them.
                    if (placed[next])
                    {
                        continue;
                    }
                    int[] nextState = (int[])state.Clone();
                    nextState[0] = next;
                    // If a tracked tile sits where the blank moves, that tile slides into the
                    // blank's old cell.
                    int moved = Array.IndexOf(state, next, 1);
                    if (moved > 0)
                    {
                        nextState[moved] = state[0];
                    }
                    int key = Encode(nextState);
                    // Each state is enqueued at most once, and its parent is the first state that
                    // reached it.
                    if (!parent.ContainsKey(key))
                    {
                        parent[key] = Encode(state);
                        queue.Enqueue(nextState);
                    }
                }
            }
            // 由父状态倒推点击的位置，并在数组上移动
            List<int> clicks = new List<int>();
            for (int key = Encode(state); parent[key] != -1; key = parent[key])
            {
                // Slot 0 is the lowest digit of the key, so key % num is the blank's position,
                // which is the cell clicked to reach that state.
                clicks.Add(key % num);
            }
            // The walk runs from goal back to start, so it is reversed into click order.
            clicks.Reverse();
            foreach (int cell in clicks)
            {
                // Each click swaps the blank with the clicked cell, keeping arr in step for the
                // next Place call.
                int empty = Array.IndexOf(arr, num - 1);
                arr[empty] = arr[cell];
                arr[cell] = num - 1;
                path.Add(cell);
            }
            foreach (int tile in tiles)
            {
                // From now on these tiles' home cells are closed to the blank.
                placed[tile] = true;
            }
        }

        /// <summary>
        /// 这几块是否都在各自的位置
        /// </summary>
        private static bool IsPlaced(int[] state, int[] tiles)
        {
            for (int i = 0; i < tiles.Length; i++)
            {
                // Only the tracked tiles are compared; the blank may end anywhere.
                if (state[i + 1] != tiles[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 把状态编码为一个整数
        /// </summary>
        private int Encode(int[] state)
        {
            // Encodes in base arr.Length with state[0] as the lowest digit: on 3×3, a blank at 5
            // and one tile at 2 give 2 * 9 + 5 = 23. Four slots on 6×6 reach at most 36^4 =
            // 1,679,616, which fits in an int.
            int key = 0;
            for (int i = state.Length - 1; i >= 0; i--)
            {
                key = key * arr.Length + state[i];
            }
            return key;
        }
    }
}
