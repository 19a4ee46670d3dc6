/// <summary>
/// Static holder of string constants, each name mapping to an opaque identifier, split by the
/// achievement_ and event_ prefixes into two groups; no two constants share a value. Because the
/// fields are const, each value is copied into calling code at compile time, so changing one means
/// rebuilding every caller.
/// </summary>
public static class GPGSIds
{
    public const string achievement_nhp_mn_cht_heo = "CgkIz8Xwhd8VEAIQEw";
    /// <summary>
    /// One of four event_ constants; the fields are neither grouped nor sorted, so the other three
    /// sit at scattered positions.
    /// </summary>
    public const string event_so_lan_hien_thi_video = "CgkIz8Xwhd8VEAIQAg";
    public const string achievement_thin_bin_vn_ha = "CgkIz8Xwhd8VEAIQKg";
    public const string achievement_c_c_cu_bi__v_chiu_thng_hu_chiu = "CgkIz8Xwhd8VEAIQCw";
    public const string achievement_thanh_nin_cn_mn = "CgkIz8Xwhd8VEAIQHg";
    /// <summary>
    /// A C# identifier cannot begin with a digit, so the achievement_ prefix is what keeps numbered
    /// names like this one valid.
    /// </summary>
    public const string achievement_90_ngi_sao_may_mn = "CgkIz8Xwhd8VEAIQDg";
    public const string achievement_en_nh_qu = "CgkIz8Xwhd8VEAIQGw";
    public const string achievement_vua_heo_tc = "CgkIz8Xwhd8VEAIQHQ";
    public const string event_so_lan_click_nap_card = "CgkIz8Xwhd8VEAIQBQ";
    public const string achievement_trnh__cao = "CgkIz8Xwhd8VEAIQJw";
    public const string achievement_nui_heo_chuyn_nghip = "CgkIz8Xwhd8VEAIQFA";
    public const string achievement_c_c_cu_thng__en_hn_qu = "CgkIz8Xwhd8VEAIQJA";
    public const string achievement_c_c_cu_bi__s_nhp_giang_h = "CgkIz8Xwhd8VEAIQBw";
    public const string achievement_t_ph__la = "CgkIz8Xwhd8VEAIQIQ";
    public const string achievement_vua_heo = "CgkIz8Xwhd8VEAIQFg";
    public const string achievement_c_c_cu_bi__vn_vt_vi_nht = "CgkIz8Xwhd8VEAIQCg";
    public const string event_thoi_gian_choi_cac_van_game = "CgkIz8Xwhd8VEAIQBA";
    public const string achievement_trm_trn_trm_thng = "CgkIz8Xwhd8VEAIQKA";
    public const string achievement_tin_nhiu_nh_rc = "CgkIz8Xwhd8VEAIQIg";
    public const string achievement_c_c_cu_bi__tranh_u_qun_hng = "CgkIz8Xwhd8VEAIQCA";
    public const string achievement_c_c_cu_bi__thin_h__nht = "CgkIz8Xwhd8VEAIQDA";
    public const string achievement_nh_kinh_doanh_ti_ba = "CgkIz8Xwhd8VEAIQHw";
    public const string achievement_210_ngi_sao_may_mn = "CgkIz8Xwhd8VEAIQEA";
    public const string achievement_c_c_cu_thng__ngu_ngi = "CgkIz8Xwhd8VEAIQJQ";
    public const string achievement_siu_nhn_cht_heo = "CgkIz8Xwhd8VEAIQFw";
    public const string achievement_cao_th_sng_bc = "CgkIz8Xwhd8VEAIQKw";
    public const string event_so_lan_click_xem_video = "CgkIz8Xwhd8VEAIQAw";
    public const string achievement_nh_bi_v_am_m = "CgkIz8Xwhd8VEAIQGg";
    public const string achievement_bi_th_cao_tay = "CgkIz8Xwhd8VEAIQKQ";
    public const string achievement_thnh_cht_heo = "CgkIz8Xwhd8VEAIQGA";
    public const string achievement_lm_giu_khng_kh = "CgkIz8Xwhd8VEAIQIA";
    public const string achievement_trm_t_qu = "CgkIz8Xwhd8VEAIQFQ";
    public const string achievement_30_ngi_sao_may_mn = "CgkIz8Xwhd8VEAIQDQ";
    public const string achievement_c_c_cu_thng__ht_thuc_cha = "CgkIz8Xwhd8VEAIQJg";
    public const string achievement_thch_thc_thn_thnh = "CgkIz8Xwhd8VEAIQLA";
    public const string achievement_khng_th_ngn_cn = "CgkIz8Xwhd8VEAIQLQ";
    public const string achievement_777_ngi_sao_may_mn = "CgkIz8Xwhd8VEAIQEg";
    public const string achievement_c_c_cu_thng__s_xui = "CgkIz8Xwhd8VEAIQIw";
    /// <summary>
    /// The double underscore is part of the name as it stands, and references must match it
    /// exactly.
    /// </summary>
    public const string achievement__t = "CgkIz8Xwhd8VEAIQGQ";
    public const string achievement_270_ngi_sao_may_mn = "CgkIz8Xwhd8VEAIQEQ";
    public const string achievement_en_nh_ch_mc = "CgkIz8Xwhd8VEAIQHA";
    public const string achievement_150_ngi_sao_may_mn = "CgkIz8Xwhd8VEAIQDw";
    public const string achievement_c_c_cu_bi__tung_honh_thin_h = "CgkIz8Xwhd8VEAIQCQ";
}
