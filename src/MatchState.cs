/// <summary>
/// Null is last (value 6), so default(MatchState) is ChiaBai, not Null.
/// </summary>
public enum MatchState {
	ChiaBai,
	BatDauVan,
	ChoNguoiKhac,
	Danh,
	DanhXong,
	KetThuc,
	Null
};
