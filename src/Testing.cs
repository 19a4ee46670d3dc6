/*
 * Returns hard-coded lists of thirteen integers, each between 0 and 51 and with no repeats within
 * a list. Every method builds a new List on each call, so a caller can sort or change the result
 * without affecting later calls. Several lists differ from one another in only a few positions,
 * and some are not in ascending order, so code that consumes them should not rely on sorted input.
 */
using System.Collections.Generic;
using UnityEngine;

public class Testing {
    /// <summary>
    /// Values run from 0 to 48 in steps of 4, already in ascending order.
    /// </summary>
    public static List<int> TestRongCuon() {
        List<int> dsBaiTu = new List<int>();
        dsBaiTu.Add(0);
        dsBaiTu.Add(4);
        dsBaiTu.Add(8);
        dsBaiTu.Add(12);
        dsBaiTu.Add(16);
        dsBaiTu.Add(20);
        dsBaiTu.Add(24);
        dsBaiTu.Add(28);
        dsBaiTu.Add(32);
        dsBaiTu.Add(36);
        dsBaiTu.Add(40);
        dsBaiTu.Add(44);
        dsBaiTu.Add(48);
        return dsBaiTu;
    }

    /// <summary>
    /// Same as TestRongCuon except that the second value is 6 instead of 4.
    /// </summary>
    public static List<int> TestSanhRong() {
        List<int> dsBaiTu = new List<int>();
        dsBaiTu.Add(0);
        dsBaiTu.Add(6);
        dsBaiTu.Add(8);
        dsBaiTu.Add(12);
        dsBaiTu.Add(16);
        dsBaiTu.Add(20);
        dsBaiTu.Add(24);
        dsBaiTu.Add(28);
        dsBaiTu.Add(32);
        dsBaiTu.Add(36);
        dsBaiTu.Add(40);
        dsBaiTu.Add(44);
        dsBaiTu.Add(48);
        return dsBaiTu;
    }
    /// <summary>
    /// Same as TestSanhRong except that 44 is replaced by 51, placed before 48, so the list is out
    /// of order at its end.
    /// </summary>
    public static List<int> TestSanhToiGia_Doi2() {
        List<int> dsBaiTu = new List<int>();
        dsBaiTu.Add(0);
        dsBaiTu.Add(6);
        dsBaiTu.Add(8);
        dsBaiTu.Add(12);
        dsBaiTu.Add(16);
        dsBaiTu.Add(20);
        dsBaiTu.Add(24);
        dsBaiTu.Add(28);
        dsBaiTu.Add(32);
        dsBaiTu.Add(36);
        dsBaiTu.Add(40);
        dsBaiTu.Add(51);
        dsBaiTu.Add(48);
        return dsBaiTu;
    }
    /// <summary>
    /// The last two values, 44 then 42, break ascending order.
    /// </summary>
    public static List<int> TestLucPheBon() {
        List<int> dsBaiTu = new List<int>();
        dsBaiTu.Add(0);
        dsBaiTu.Add(2);
        dsBaiTu.Add(8);

        dsBaiTu.Add(9);
        dsBaiTu.Add(16);
        dsBaiTu.Add(19);

        dsBaiTu.Add(24);
        dsBaiTu.Add(26);
        dsBaiTu.Add(32);


        dsBaiTu.Add(35);
        dsBaiTu.Add(40);
        dsBaiTu.Add(44);
        dsBaiTu.Add(42);
        return dsBaiTu;
    }
    /// <summary>
    /// The first ten values form five pairs of adjacent numbers, from 0 and 1 through 16 and 17,
    /// followed by 40, 44 and 48.
    /// </summary>
    public static List<int> Test5DoiThong() {
        List<int> dsBaiTu = new List<int>();
        dsBaiTu.Add(0);

        dsBaiTu.Add(1);
        dsBaiTu.Add(4);
        dsBaiTu.Add(5);
        dsBaiTu.Add(8);
        dsBaiTu.Add(9);
        dsBaiTu.Add(12);
        dsBaiTu.Add(13);
        dsBaiTu.Add(16);
        dsBaiTu.Add(17);
        dsBaiTu.Add(40);
        dsBaiTu.Add(44);
        dsBaiTu.Add(48);

        return dsBaiTu;
    }
    /// <summary>
    /// Begins with the four consecutive values 0 to 3, followed by 16, 17 and 18.
    /// </summary>
    public static List<int> TestTuQuy3() {
        List<int> dsBaiTu = new List<int>();
        dsBaiTu.Add(0);
        dsBaiTu.Add(1);
        dsBaiTu.Add(2);
        dsBaiTu.Add(3);

        dsBaiTu.Add(16);
        dsBaiTu.Add(17);
        dsBaiTu.Add(18);

        dsBaiTu.Add(26);


        dsBaiTu.Add(32);
        dsBaiTu.Add(35);
        dsBaiTu.Add(40);
        dsBaiTu.Add(44);
        dsBaiTu.Add(51);
        return dsBaiTu;
    }
    /// <summary>
    /// Shares its last eight values with TestTuQuy3; the run of four consecutive values here is 4
    /// to 7.
    /// </summary>
    public static List<int> TestTuQuy4() {
        List<int> dsBaiTu = new List<int>();
        dsBaiTu.Add(0);
        dsBaiTu.Add(4);
        dsBaiTu.Add(5);
        dsBaiTu.Add(6);
        dsBaiTu.Add(7);
        dsBaiTu.Add(17);
        dsBaiTu.Add(18);

        dsBaiTu.Add(26);


        dsBaiTu.Add(32);
        dsBaiTu.Add(35);
        dsBaiTu.Add(40);
        dsBaiTu.Add(44);
        dsBaiTu.Add(51);
        return dsBaiTu;
    }

    /// <summary>
    /// Out of ascending order where 17 precedes 16 and 25 precedes 20.
    /// </summary>
    public static List<int> Test3Thung() {
        List<int> dsBaiTu = new List<int>();
        dsBaiTu.Add(0);
        dsBaiTu.Add(5);
        dsBaiTu.Add(8);

        dsBaiTu.Add(9);
        dsBaiTu.Add(12);
        dsBaiTu.Add(17);

        dsBaiTu.Add(16);
        dsBaiTu.Add(25);
        dsBaiTu.Add(20);

        dsBaiTu.Add(33);
        dsBaiTu.Add(40);
        dsBaiTu.Add(44);
        dsBaiTu.Add(48);
        return dsBaiTu;
    }
    /// <summary>
    /// Only 16 before 14 breaks ascending order; the list ends with the same 40, 44 and 48 as
    /// several others.
    /// </summary>
    public static List<int> Test3Sanh() {
        List<int> dsBaiTu = new List<int>();
        dsBaiTu.Add(0);
        dsBaiTu.Add(5);
        dsBaiTu.Add(10);

        dsBaiTu.Add(13);
        dsBaiTu.Add(16);
        dsBaiTu.Add(14);

        dsBaiTu.Add(18);
        dsBaiTu.Add(20);
        dsBaiTu.Add(25);

        dsBaiTu.Add(30);
        dsBaiTu.Add(40);
        dsBaiTu.Add(44);
        dsBaiTu.Add(48);
        return dsBaiTu;
    }
    /// <summary>
    /// Starts with 25, which is out of place along with 16 before 14; the remaining values ascend
    /// up to 36.
    /// </summary>
    public static List<int> Test2Sanh() {
        List<int> dsBaiTu = new List<int>();
        dsBaiTu.Add(25);
        dsBaiTu.Add(6);
        dsBaiTu.Add(10);

        dsBaiTu.Add(13);
        dsBaiTu.Add(16);
        dsBaiTu.Add(14);

        dsBaiTu.Add(18);
        dsBaiTu.Add(20);
        dsBaiTu.Add(23);

        dsBaiTu.Add(26);
        dsBaiTu.Add(30);
        dsBaiTu.Add(32);
        dsBaiTu.Add(36);
        return dsBaiTu;
    }


    /// <summary>
    /// Shares its first eight values with Test2Sanh and replaces the last five with 35, 38, 42, 44
    /// and 48.
    /// </summary>
    public static List<int> TestSanhAt_H() {
        List<int> dsBaiTu = new List<int>();
        dsBaiTu.Add(25);
        dsBaiTu.Add(6);
        dsBaiTu.Add(10);

        dsBaiTu.Add(13);
        dsBaiTu.Add(16);
        dsBaiTu.Add(14);

        dsBaiTu.Add(18);
        dsBaiTu.Add(20);
        dsBaiTu.Add(35);

        dsBaiTu.Add(38);
        dsBaiTu.Add(42);
        dsBaiTu.Add(44);
        dsBaiTu.Add(48);
        return dsBaiTu;
    }
    /// <summary>
    /// Shares its last seven values with Test2Sanh but begins with 48, the largest value, ahead of
    /// 2.
    /// </summary>
    public static List<int> TestSanhAt_L() {
        List<int> dsBaiTu = new List<int>();
        dsBaiTu.Add(48);
        dsBaiTu.Add(2);
        dsBaiTu.Add(6);

        dsBaiTu.Add(9);
        dsBaiTu.Add(16);
        dsBaiTu.Add(12);

        dsBaiTu.Add(18);
        dsBaiTu.Add(20);
        dsBaiTu.Add(23);

        dsBaiTu.Add(26);
        dsBaiTu.Add(30);
        dsBaiTu.Add(32);
        dsBaiTu.Add(36);
        return dsBaiTu;
    }
}
