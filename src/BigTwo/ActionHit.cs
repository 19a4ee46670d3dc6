/*
 * Game-wide enums plus GroupCard, a struct holding two int lists and two ints; each enum numbers
 * its members from zero in declared order.
 */
namespace BigTwo
{
    public enum ActionHit
    {
	    	/// <summary>
	    	/// Null is the zero value, so an unset ActionHit reads as Null.
	    	/// </summary>
	    	Null,
		    BaBich,
		    BonThong,
		    Danh,
		    ChoQua,
            Wait
    };
    public enum  EnviromentType
    {
        TestAI,
        Play
    };
    /// <summary>
    /// As a struct, default(GroupCard) leaves both lists null, and copying a GroupCard shares the
    /// same list objects.
    /// </summary>
    public struct GroupCard
    {
        public System.Collections.Generic.List<int> danhSachBai;
        public int loaiBai;
        public int maxCard;
        public System.Collections.Generic.List<int> baiInDam;
    };
    public enum KetThucType
    {
        /// <summary>
        /// Null comes last here, so default(KetThucType) is Thuong, not Null.
        /// </summary>
        Thuong, AnTrang, Null
    };
    public enum KieuChoi
    {
        DemLa, TruyenThong, NhatAnTat
    };
    public enum VanBaiState
    {
        None, BatDau, ChonLuaBocAn, SuyNghiDanh, DangDanh, KetThuc
    }

}
