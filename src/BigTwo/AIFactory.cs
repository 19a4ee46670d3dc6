/*
 * Picks and builds the AI opponents: a level or a slot index is turned into an AI name through
 * fixed tables, and SinhAI turns that name into an AITheHeMoi or one of its subclasses. Each one
 * gets the seat index, the longest wait time, the environment and the starting hand.
 */
using System.Collections.Generic;
using UnityEngine;
namespace BigTwo
{
    public class AIFactory
    {
        /// <summary>
        /// Ranks AI names by position: position 0 is the base AI and positions 1 to 4 all give the
        /// dollar AI.
        /// </summary>
        static string[] _xepHangAi =
        {
            "default", "dollar", "dollar", "dollar", "dollar",
        };

        public static AITheHeMoi SinhAI(int indexPlayer, string name, float thoiGianMax, Enviroment context, List<int> dsHienTai)
        {
            // Any name without a case, including the default entry from the table, gets the base
            // AITheHeMoi.
            switch(name)
            {
                case "dollar":
                    return new AITheHeMoi_Dollar(indexPlayer, thoiGianMax, context, dsHienTai);

                case "yen":
                    return new AITheHeMoi_Yen(indexPlayer, thoiGianMax, context, dsHienTai);

                case "dong":
                    return new AITheHeMoi_Dong(indexPlayer, thoiGianMax, context, dsHienTai);

                case "franc":
                    return new AITheHeMoi_Franc(indexPlayer, thoiGianMax, context, dsHienTai);

                default:
                    return new AITheHeMoi(indexPlayer, thoiGianMax, context, dsHienTai);
            }
        }

        public static string AIGenerateFromLevel(int level)
        {
            if (level < 0)
                return "default";

            // Unity's integer Random.Range leaves out its upper bound, so this is level or
            // level+1. Level 3 gives 3 or 4, both dollar, and anything past position 4 is clamped
            // to the last entry.
            int indexToGenerate = Random.Range(level, level + 2);  // Use method Range in Random of UnityEngine
            if (indexToGenerate >= _xepHangAi.Length)
                return _xepHangAi[_xepHangAi.Length - 1];
            else
                return _xepHangAi[indexToGenerate];
        }

        static int[] _aiIndex =
        {
			2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
            3, 2, 2, 2, 2,
            3, 3, 3, 3,
            4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4,
            4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4,
            4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4,
            4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4,
            4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4};

        /// <summary>
        /// Indexes _aiIndex directly, so index must be 0 to 80. Every entry there is 2, 3 or 4, and
        /// all of those give dollar.
        /// </summary>
        public static string AIGenerateFromIndex(int index)
        {
            return _xepHangAi[_aiIndex[index]];
        }
    }
}
