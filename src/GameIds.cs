/// <summary>
/// Achievement ids are 1-based: id n reads element n - 1 of ListRequire and ListId.
/// </summary>
public static class GameIds
{
    /// <summary>
    /// Ids run from 1 to 33: ListRequire and ListId each hold 33 entries and ListSorting a
    /// permutation of 1..33, so adding an achievement means growing all three arrays and
    /// GameManager.GetCurrent's id ranges together.
    /// </summary>
    public static class Achievements
    {
        /// <summary>
        /// GameManager compares GetCurrent(id) with these targets; ids 27 to 33 all read the win
        /// count, so their targets 10, 100, 20, 1000, 50, 10000, 200 are met in the order 27, 29,
        /// 31, 28, 33, 30, 32, which ListSorting follows.
        /// </summary>
        public static readonly int[] ListRequire =
        {
            3, 5, 10, 20, 30, 50,
            10, 20, 50, 77, 100, 200, 500,
            500, 2, 5, 10, 200, 1, 100, 22000, 1000,
            3, 5, 10, 20,
            10, 100, 20, 1000, 50, 10000, 200
        };

        /// <summary>
        /// Display order: by id, except that ids of one kind whose targets are out of order are
        /// listed by target.
        /// </summary>
        public static readonly int[] ListSorting =
        {
            1, 2, 3, 4, 5, 6,
            7, 8, 9, 10, 11, 12, 13,
            14, 15, 16, 17, 18, 19, 20, 22, 21,
            23, 24, 25, 26,
            27, 29, 31, 28, 33, 30, 32
        };

        /// <summary>
        /// Social.ReportProgress receives these ids, so entry n - 1 must name the same achievement
        /// as entry n - 1 of ListRequire.
        /// </summary>
        public static readonly string[] ListId =
        {
            GPGSIds.achievement_c_c_cu_bi__s_nhp_giang_h,
            GPGSIds.achievement_c_c_cu_bi__tranh_u_qun_hng,
            GPGSIds.achievement_c_c_cu_bi__tung_honh_thin_h,
            GPGSIds.achievement_c_c_cu_bi__vn_vt_vi_nht,
            GPGSIds.achievement_c_c_cu_bi__v_chiu_thng_hu_chiu,
            GPGSIds.achievement_c_c_cu_bi__thin_h__nht,
            GPGSIds.achievement_nhp_mn_cht_heo,
            GPGSIds.achievement_nui_heo_chuyn_nghip,
            GPGSIds.achievement_trm_t_qu,
            GPGSIds.achievement_vua_heo,
            GPGSIds.achievement_siu_nhn_cht_heo,
            GPGSIds.achievement_thnh_cht_heo,
            GPGSIds.achievement__t,
            GPGSIds.achievement_nh_bi_v_am_m,
            GPGSIds.achievement_en_nh_qu,
            GPGSIds.achievement_en_nh_ch_mc,
            GPGSIds.achievement_vua_heo_tc,
            GPGSIds.achievement_thanh_nin_cn_mn,
            GPGSIds.achievement_nh_kinh_doanh_ti_ba,
            GPGSIds.achievement_lm_giu_khng_kh,
            GPGSIds.achievement_t_ph__la,
            GPGSIds.achievement_tin_nhiu_nh_rc,
            GPGSIds.achievement_c_c_cu_thng__s_xui,
            GPGSIds.achievement_c_c_cu_thng__en_hn_qu,
            GPGSIds.achievement_c_c_cu_thng__ngu_ngi,
            GPGSIds.achievement_c_c_cu_thng__ht_thuc_cha,
            GPGSIds.achievement_trnh__cao,
            GPGSIds.achievement_trm_trn_trm_thng,
            GPGSIds.achievement_bi_th_cao_tay,
            GPGSIds.achievement_thin_bin_vn_ha,
            GPGSIds.achievement_cao_th_sng_bc,
            GPGSIds.achievement_thch_thc_thn_thnh,
            GPGSIds.achievement_khng_th_ngn_cn
        };
    }
}
