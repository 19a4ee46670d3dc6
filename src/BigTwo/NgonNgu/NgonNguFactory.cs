/*
 * Holds every piece of player-facing text for the card game and chooses its language once, when an
 * instance is built, from the "language" entry read through ZPlayerPrefs. A shared instance lives
 * in a static field: Instance hands it out, and ResetNgonNgu swaps in a new one so a changed
 * preference takes effect. Both loader methods fill the same inherited fields with plain string
 * arrays, so callers find a message by its position, and the two languages keep matching layouts.
 * The static count properties read array lengths through Instance for callers that pick entries by
 * index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BigTwo.NgonNgu {
    /// <summary>
    /// Derives from NgonNguAbstract, which supplies the string fields filled below; this class only
    /// chooses and loads their contents.
    /// </summary>
    public class NgonNguFactory : NgonNguAbstract {

        /// <summary>
        /// Built during type initialization, so the preference is read at that moment, and the
        /// first call to Instance already finds an object rather than building one.
        /// </summary>
        private static NgonNguFactory _ngonNgu             = new NgonNguFactory();
        /// <summary>
        /// Returns the shared object, creating one only if the field is null; the language it holds
        /// stays fixed until ResetNgonNgu runs.
        /// </summary>
        public static NgonNguFactory Instance {
            get {
                if (_ngonNgu == null) {
                    _ngonNgu = new NgonNguFactory();
                }
                return _ngonNgu;
            }
        }
        
        /// <summary>
        /// The constructor is public, so other code can build extra instances. Those read the
        /// preference on their own and do not replace the one behind Instance.
        /// </summary>
        public NgonNguFactory() {
            // The preference is read only here, at construction, so changing the stored value
            // alone changes nothing until a new instance is made.
            string _language = ZPlayerPrefs.GetString("language");
            // Only the exact values "english" and "vietnamese" match. C# string switch comparison
            // is case-sensitive, so a stored "English" falls through to default.
            switch (_language) {
                case "english":     {
                    TiengAnh();
                    break;
                }
                case "vietnamese":  {
                    TiengViet();
                    break;
                }
                // Any unrecognized value, including a null result, loads the Vietnamese text, so
                // every field is still filled whatever the preference holds.
                default: {
                    TiengViet();
                    break;
                }
            }
        }

        /// <summary>
        /// Loads the Vietnamese text. Each array must keep the same order and length as its
        /// counterpart in TiengAnh because callers pick entries by index. For example, the
        /// hand-type table has 37 entries in both languages: position 0 is "Mầu thầu" here and
        /// "High Card" in English.
        /// </summary>
        private void TiengViet() {
            // Plain currency word. In English it is also concatenated into achievement
            // descriptions, but here those descriptions spell "Xu" out directly.
            _currency         = "Xu";
            _currencyReal     = "VND";
            // _myAd keeps its five titles in the same positions in both languages.
            _myAd             = new string[] { "Tiến Lên Miền Nam", "Phỏm - Tá lả", "Mậu binh - Binh xập xám", "Solitaire - Klondike", "Big 2" };
            // _kieuChoi holds three play-mode labels; the same index names the same mode in either
            // language.
            _kieuChoi         = new string[] { "Đếm lá", "Truyền thống", "Nhất ăn tất" };
            _typeHand         = new string[] { "Mầu thầu", "Đôi", "Thú", "Xám chi", "Sảnh", "Thùng", "Cù lủ", "Tứ quý", "Thùng phá sảnh", "Rồng cuốn", "Sảnh rồng", "Đồng màu", "5 đôi 1 xám", "Lục phé bôn", "3 cái thùng", "3 cái sảnh", "Sập hộ", "Sập làng", "Xám chi đầu", "Cù lủ chi 2", "Tứ quý chi 2", "Thùng phá sảnh chi 2", "Sập 3 chi", "Thắng", "Thua", "Bắt sập", "Bắt sập làng", "Huề", "So chi", "Nhất", "Nhì", "Ba", "Bét", "Cóng", "Ăn trắng", "Đến bài", "5 đôi thông" };
            // Positions 3 and 8 carry different messages here but the same words in English;
            // keeping both slots keeps the indexes aligned.
            _fadeText         = new string[] { "Bạn phải chọn quân bài trước", "Bật chế độ tự động đánh", "Tắt chế độ tự động đánh", "Lá bài không hợp lệ", "Tên không được để trống", "Hãy chọn 1 ảnh đại diện", "Bạn phải đánh quân bài nhỏ nhất trước", "Vui lòng chọn bài đúng kiểu và phải lớn hơn lá bài hiện tại", "Kiểu bài không đúng định dạng, hãy chọn lại" };
            // _menuStart mixes labels, prompts, buttons and dialog lines in one array. Lookups
            // rely only on position, so an entry inserted in the middle shifts every later index
            // in this language alone unless TiengAnh gets the matching insertion.
            _menuStart        = new string[] { "Chào mừng!\nXin cho chúng tôi biết tên của bạn.", "Nhập tên tại đây...", "Tiếp", "*Lưu ý: Độ dài tên không quá 12 ký tự.", "Chọn ảnh đại diện", "Bắt đầu", "Đã có bản cập nhật", "Để sau", "Sòng Bài Big 2", "Thêm Xu", "Xếp Hạng", "Cài đặt", "Bạn không đủ Xu để vào bàn chơi, hãy chọn lại mức cược nhỏ hơn hoặc kiếm thêm Xu để tiếp tục", "Xin chào", "Chao xìn", "Mình tên Lily, là nhân viên của Sòng Bài. Lily xin hướng dẫn sơ qua về cách chơi để bạn biết nhé.", "Chào mừng quay trở lại Sòng Bài!", "Âm thanh", "Giọng nói", "Language, đổi tên, đại diện", "Báo lỗi và góp ý", "Hạng của bạn", "Hạng thế giới", "Tính năng này yêu cầu kết nối mạng", "Tạo bàn", "Cấp độ", "Mức cược", "Kiểu chơi", "Trên xuống", "Dưới lên", "Chơi", "Chia bài", "Xem Video", "Đổi Xu", "Chia hết 52 lá bài để được nhận lương", "Bạn được thưởng", "Tiếp tục", "Lại", "Thoát", "Bạn muốn thoát ván bài", "Bạn thật sự muốn thoát", "Nếu game xứng đáng, xin hãy đánh giá 5* cho chúng tôi!", "https://feedback.example/forms/vi" };
            // _play holds in-match labels. A word such as "Tự động" appears at two positions; each
            // slot is looked up on its own, and both must stay in place.
            _play             = new string[] { "Đang xếp", "Xếp xong", "Binh lủng", "Vui lòng xếp lại", "đã thua sạch", "sẽ vào thay chân", "x2 số Xu thắng", "Miễn số Xu bị thua", "(Bỏ Qua bằng cách chạm vào người Lily)", "Xếp lại", "Xong", "Tự động", "Chơi tiếp", "Đánh", "Cho Qua", "Sắp xếp", "Tua nhanh", "Kết thúc", "Bạn không được phép cho qua", "Bỏ lượt", "Tự động", "Thành tích" };
            // _notiBoard holds dialog titles, buttons and messages. "Không" appears at position 14
            // and again at 19, next to "Có" at 18. These are separate slots; English uses "Cancel"
            // for 14 and "Yes"/"No" for 18 and 19.
            _notiBoard        = new string[] { "Chúc mừng", "Rất tiếc", "Bạn đã thăng lên trình độ", "Bạn đã bị giáng xuống trình độ", "Lần đầu gia nhập!\n Bạn được tặng", "Đang khởi tạo...", "Thất bại", "Xin hãy thử lại sau 1 phút nữa", "Cảnh báo", "Lỗi", "Video đã bị bỏ qua!\nBạn không được thưởng Xu", "Lỗi không xác định!\nKhông hiển thị được video", "Đã xem xong", "Thông báo", "Không", "Game sẽ được loading lại để đồng bộ tài khoản Google", "Đang đăng nhập...", "Tính năng đang hoàn thiện. Xin vui lòng chờ những phiên bản tiếp theo.", "Có", "Không", "Đánh giá", "Bạn cảm thấy game có vấn đề? Xin hãy cho chúng tôi biết.", "Thành công", "đã được Sòng Bài SolroDor phong tặng", "Nhờ thành tính", "Huân chương", "Yêu cầu", "Đã phong thưởng" };
            // One message is repeated four times. The copies are separate positions, so
            // GuideChatCount counts each one, and both languages stay aligned index for index.
            _guideChat        = new string[] { "Mọi người đang chờ bạn. Hãy bắt đầu trận đấu ngay nào!", "Khi hết Xu bạn có thể 'Chia Bài' hoặc 'Xem Video' để kiếm thêm một ít. Nhưng 'Nạp Thẻ' sẽ cho bạn số Xu lớn hơn rất nhiều.", "Trong phiên bản sắp tới sẽ có thêm tính năng đánh bài qua mạng giữa những người chơi với nhau.", "Càng lên cấp cao, trình độ của người chơi sẽ càng tăng. Bạn hãy cẩn thận nhé!", "Nếu có lỗi xảy ra trong quá trình chơi. Bạn hãy vào 'Cài Đặt' rồi 'Báo lỗi' để chúng tôi xử lý.", "Hãy cập nhật phiên bản thường xuyên để trải nghiệm những tính năng thú vị mới nhé.", "Nếu game hay xin hãy đánh giá 5* cho chúng tôi trên cửa hàng. Chúc bạn chơi game vui vẻ!", "Nếu game hay xin hãy đánh giá 5* cho chúng tôi trên cửa hàng. Chúc bạn chơi game vui vẻ!", "Nếu game hay xin hãy đánh giá 5* cho chúng tôi trên cửa hàng. Chúc bạn chơi game vui vẻ!", "Nếu game hay xin hãy đánh giá 5* cho chúng tôi trên cửa hàng. Chúc bạn chơi game vui vẻ!", "Nếu không muốn nghe giọng nói, bạn có thể bật tắt âm giọng nói trong menu Cài Đặt" };
            // Two short reaction lines; GuideChatSexCount reports this length.
            _sexyLily         = new string[] { "Đáng ghét quá :>", "Thật đáng ghét <3" };
            // _level holds twelve rank titles per language, matched by position.
            _level            = new string[] { "Tập Chơi", "Nghiệp Dư", "Lão Làng", "Chuyên Nghiệp", "Cao Thủ", "Huyền Thoại", "Bạc bịp", "Vua Bạc Bịp", "Bài Tiên", "Thần Bài", "GODZ", "Mom Of GODZ" };
            // _names holds 81 display names in this language, as does the English pool. NameCount
            // reads this length, so valid indexes run from 0 to 80.
            _names            = new string[] { "Toàn", "Khoa", "Mai", "Thảo", "Ngọc", "Công", "Khánh", "Nguyên", "Huyền", "Bình", "Hạnh", "Lâm", "Đen", "Trâm", "Hà", "Dũng", "Hằng", "Chiến", "Hiền", "Trinh", "Ngân", "Nga", "Oanh", "Bảo", "Quân", "Duyên", "Minh", "Đồng", "Giang", "Hương", "Nguyệt", "Sỹ", "Hoàng", "Ðức", "Lan", "Khuê", "Trung", "Hường", "Kiệt", "Huy", "Hoa", "Toản", "Hưng", "Châu", "Liên", "Long", "Thủy", "My", "Nhi", "Vy", "Hiếu", "Tiến", "Dung", "Cường", "Lý Sỉn", "Dương", "Nhã", "Phú", "Quân", "Quốc", "Tuấn", "Đức", "Sơn", "Hòa", "Thanh", "Vinh", "Tài", "Ông Bụt", "Hùng", "Tuyết", "Quang", "Trí", "Vũ", "Nam", "Thắng", "Tùng", "Nhân", "Quyên", "Bờm", "Việt", "Billy Kidz" };
            // Pairs by index with _achievementsDescription: entry i of one describes entry i of
            // the other, so both arrays must grow or shrink together.
            _achievements     = new string[] { "Độc Cô Cầu Bại - Sơ Nhập Giang Hồ", "Độc Cô Cầu Bại - Tranh Đấu Quần Hùng", "Độc Cô Cầu Bại - Tung Hoành Thiên Hạ", "Độc Cô Cầu Bại - Vạn Vật Vi Nhất", "Độc Cô Cầu Bại - Vô Chiêu Thắng Hữu Chiêu", "Độc Cô Cầu Bại - Thiên Hạ Đệ Nhất", "Nhập Môn Chặt Heo", "Nuôi Heo Chuyên Nghiệp", "Trùm Tứ Quý", "Vua Heo Đỏ", "Siêu Nhân Chặt Heo", "Thánh Chặt Heo", "Đồ Tể", "Đánh Bài Vì Đam Mê", "Đen Như Quạ", "Đen Như Chó Mực", "Vua Heo Tộc", "Thanh Niên Cần Mẫn", "Nhà Kinh Doanh Tài Ba", "Làm Giàu Không Khó", "Tỷ Phú Đô La", "Tiền Nhiều Như Rác", "Độc Cô Cầu Thắng - Số Xui", "Độc Cô Cầu Thắng - Đen Hơn Quạ", "Độc Cô Cầu Thắng - Ngu Người", "Độc Cô Cầu Thắng - Hết Thuốc Chữa", "Trình Độ Cao", "Trăm Trận Trăm Thắng", "Bài Thủ Cao Tay", "Thiên Biến Vạn Hóa", "Cao Thủ Sòng Bạc", "Thách Thức Thần Thánh", "Không Thể Ngăn Cản" };
            _achievementsDescription  = new string[] { "Thành tích về nhất 3 ván liên tiếp", "Thành tích về nhất 5 ván liên tiếp", "Thành tích về nhất 10 ván liên tiếp", "Thành tích về nhất 20 ván liên tiếp", "Thành tích về nhất 30 ván liên tiếp", "Thành tích về nhất 50 ván liên tiếp", "Thành tích chặt đủ 10 con heo", "Thành tích chặt đủ 20 con heo", "Thành tích chặt đủ 50 con heo", "Thành tích chặt đủ 77 con heo", "Thành tích chặt đủ 100 con heo", "Thành tích chặt đủ 200 con heo", "Thành tích chặt đủ 500 con heo", "Chứng nhận thanh niên đam mê bài bạc. Chơi hơn 500 phút", "Thanh niên số nhọ, bị cóng 2 ván liên tiếp", "Về cóng 5 lần liên tiếp", "Chặt đủ 10 con heo đen", "Chơi 200 ván bài", "Nạp Thẻ hoặc thanh toán Visa 20K trở lên để được nhận Xu", "Đạt được 100 tỷ Xu", "Đạt được 22.000 tỷ Xu", "Đạt được 1000 tỷ Xu", "Số Xui: Thành tích về bét 3 ván liên tiếp", "Đen Hơn Quạ: Thành tích về bét 5 ván liên tiếp", "Ngu Người: Thành tích về bét 10 ván liên tiếp", "Hết Thuốc Chữa: Thành tích về bét 20 ván liên tiếp", "Về Nhất 10 Ván", "Về Nhất 100 Ván", "Về Nhất 20 Ván", "Về Nhất 1000 Ván", "Về Nhất 50 Ván", "Về Nhất 10,000 Ván", "Về Nhất 200 Ván" };
            // _medalNames, _medalRequires and _medalInfos are three parallel six-entry arrays;
            // index i of each belongs to the same medal.
            _medalNames       = new string[] { "Huân Chương Con Bạc Hạng Bét", "Huân Chương Con Bạc Hạng Ba", "Huân Chương Con Bạc Hạng Nhì", "Huân Chương Con Bạc Hạng Nhất", "Huân Chương Bắc Đẩu Bội Tinh Bạc", "Huân Chương Bắc Đẩu Bội Tinh Vàng" };
            _medalRequires    = new string[] { "Đạt được hơn 100 tỷ Xu", "Đạt được hơn 1000 tỷ Xu", "Đạt được hơn 10000 tỷ Xu", "Đạt được hơn 100000 tỷ Xu", "Tổng thời gian chơi lớn hơn 24 giờ và xem hơn 500 video", "Tổng thời gian chơi lớn hơn 120 giờ và xem hơn 5000 video" };
            _medalInfos       = new string[] { "là huân chương danh dự của Sòng Bài SolroDor. Dùng để tặng thưởng cho những người chơi có thành tích xuất sắc.", "là huân chương danh dự của Sòng Bài SolroDor. Dùng để tặng thưởng cho những người chơi có thành tích xuất sắc.", "là huân chương danh dự của Sòng Bài SolroDor. Dùng để tặng thưởng cho những người chơi có thành tích xuất sắc.", "là huân chương danh dự của Sòng Bài SolroDor. Dùng để tặng thưởng cho những người chơi có thành tích xuất sắc.", "là huân chương cao quý của Sòng Bài SolroDor. Dùng để tặng thưởng cho những người chơi kì cựu và có đóng góp to lớn cho Sòng Bài.", "là huân chương cao quý nhất của Sòng Bài SolroDor. Dùng để tặng thưởng cho những người chơi kì cựu và có đóng góp to lớn cho Sòng Bài."  };

            // _purchase layout: eight store result messages, then six price labels, then a bonus
            // note. The prices here are bare numbers, while _currencyReal holds the unit
            // separately.
            _purchase         = new string[] { "Tính năng thanh toán hiện không khả dụng", "Thanh toán đang chờ xử lý", "Sản phẩm không tồn tại", "Xác nhận đơn hàng thất bại, vui lòng thử lại sau", "Thanh toán đã được hủy bỏ", "Thanh toán gặp sự cố, vui lòng thử lại sau", "Giao dịch trùng lặp", "Lỗi không xác định", "10.000", "20.000", "50.000", "100.000", "200.000", "500.000",
                                                 "*Bonus: Xóa sạch quảng cáo" };
            // Three short suffixes in increasing size; the third is the same word this language
            // uses for billions in the wealth achievement descriptions.
            _moneyShort       = new string[] { "K", "Tr", "Tỷ" };
        }

        /// <summary>
        /// Loads the English text into the same fields, with the same order and lengths as
        /// TiengViet.
        /// </summary>
        private void TiengAnh() {
            // Must be assigned before _achievementsDescription is built below, because that array
            // concatenates _currency at construction time. With "Chip", an entry becomes "Have 100
            // Billion Chip". Moving this line later would bake in whatever value _currency held at
            // that point.
            _currency     = "Chip";
            // Empty here; the English price labels in _purchase carry their own dollar sign
            // instead.
            _currencyReal = "";
            _myAd         = new string[] { "Thirteen Card Poker", "Phom Poker", "Chinese Poker", "Solitaire - Klondike", "Big 2" };
            _kieuChoi     = new string[] { "Count card", "Order win", "First win all" };
            // Several English positions share one word, such as "Scooped", while the Vietnamese
            // table gives them distinct terms. Lookups go by position, so each slot keeps its own
            // index.
            _typeHand     = new string[] { "High Card", "Pair", "Two Pairs", "Three of a Kind", "Straight", "Flush", "Full House", "Four of a Kind", "Straight Flush", "Grand Dragon", "Dragon", "Nice Flush", "5 pair 1 Three of a Kind", "Six pairs", "Three flushes", "Three straights", "Scooped", "Scooped all", "Three of a Kind in the Front", "Full House in the Middle", "Four of a Kind in the Middle", "Straight Flush in the Middle", "Scooped", "Win", "Lose", "Scoop", "Scoop all", "Equal", "Next", "1st", "2nd", "3rd", "4th", "Scooped", "Special", "Scooped all", "5-pair sequence" };
            _fadeText     = new string[] { "You must select card first", "Turn on auto sort", "Turn off auto sort", "Invalid card", "You must fill in nickname", "Please select avatar", "Please select your smallest card", "Please select valid and bigger card", "Invalid card" };
            _menuStart    = new string[] { "Welcome!\nPlease fill in your nickname.", "Enter here...", "Next", "*Note: Maximum number of character is 12.", "Select avatar", "Start", "Update Available", "Later", "Big 2 Club", "Earn Chip", "Leaderboard", "Setting", "You don't have enough Chip, earn more Chip to continue.", "Hello", "Hi", "I'm Lily, your guide for this casino. Let's go around the casino!", "Welcome back!", "Sound", "Voice", "Language, name, avatar", "Report Error", "My Rank", "Top Rank", "This feature require internet", "Create match", "Level", "Bet", "Type", "Top Down", "Bottom Up", "Play", "Dealer", "Watch Video", "Purchase", "You must deal 52 cards to get", "You was rewarded", "Again", "Yes", "No", "Back to menu", "Exit game", "Do you like this game? Please give us 5* on the store.", "https://feedback.example/forms/en" };
            _play         = new string[] { "Sorting", "Done", "Bad arrange", "Please rearrange", "failure", "was replaced", "Double Reward", "Cheat Zero", "(Tap on Lily to skip this)", "Re-sort", "Done", "Auto Sort", "New Match", "Hit", "Pass", "Sort", "Fast forward", "End", "Can not pass", "Pass", "Auto", "Achievements" };
            _notiBoard    = new string[] { "Congratulation", "Aww", "Level up to", "Level down to", "For the first time\nYou was rewarded", "Loading...", "Failed", "Please retry after 1 minute", "Alert", "Error", "Video was skipped", "Can't show video", "Watched", "Notification", "Cancel", "We must reloading scene to syncing Google Game Services", "Signing in and loading your progress...", "This feature isn't available on this platform. Please try again later!", "Yes", "No", "Rate us", "Would you like to send feedback?", "Complete", "was awarded The medal of", "because of", "Medal", "Requirement", "Awarded" };
            _guideChat    = new string[] { "Everyone is eagerly waiting for you. Let's start the game!", "When you run out of Chips you can either 'Deal the Cards' or 'Watch Video' to earn more.", "The next version will have the multiplayer feature.", "Higher level, the player's level will increase. Be careful!", "If there are errors during the game, go to 'Settings' and then 'Report Error' so we can handle it.", "Please update your version regularly to experience exciting new features.", "If like game, please rate 5* for us at the store. Wish you happy gaming!", "If like game, please rate 5* for us at the store. Wish you happy gaming!", "If like game, please rate 5* for us at the store. Wish you happy gaming!", "If like game, please rate 5* for us at the store. Wish you happy gaming!", "If you do not want to hear voices, you can mute the voice in the Settings menu." };
            _sexyLily     = new string[] { "I love it! :>", "So cute! <3" };
            _level        = new string[] { "Basic", "Beginner", "Intermediate", "Professional", "Expert", "Master", "Great Master", "King of the Gamblers", "Legend", "Gambling Fairy", "God of Gambling", "Mom of God" };
            _names        = new string[] { "Noah", "Liam", "Emma", "Olivia", "Ava", "William", "Mason", "James", "Sophia", "Benjamin", "Isabella", "Jacob", "Elijah", "Mia", "Charlotte", "Ethan", "Abigail", "Alexander", "Emily", "Harper", "Amelia", "Evelyn", "Elizabeth", "Oliver", "Daniel", "Sofia", "Lucas", "Matthew", "Madison", "Avery", "Ella", "Aiden", "Jackson", "Logan", "Scarlett", "Grace", "David", "Chloe", "Joseph", "Samuel", "Victoria", "Henry", "Owen", "Sebastian", "Riley", "Gabriel", "Aria", "Aubrey", "Zoey", "Penelope", "Carter", "Jayden", "Penelope", "John", "Luke", "Anthony", "Lillian", "Isaac", "Dylan", "Wyatt", "Andrew", "Joshua", "Christopher", "Grayson", "Jack", "Julian", "Ryan", "Jaxon", "Levi", "Skylar", "Nathan", "Caleb", "Hunter", "Christian", "Isaiah", "Thomas", "Aaron", "Allison", "Lincoln", "Charles", "Ali" };
            // Same 33-position layout as the Vietnamese achievement names; its description array
            // below must stay the same length.
            _achievements = new string[] { "Loner Who Seeks Defeat - The first sword", "Loner Who Seeks Defeat - Challenging all the heroes", "Loner Who Seeks Defeat - Heaven unopposed", "Loner Who Seeks Defeat - Everything be my swords", "Loner Who Seeks Defeat - Unarmed swordplay", "Loner Who Seeks Defeat - The Sword Devil", "Beat down 'Two' card 10 times", "Beat down 'Two' card 20 times", "Beat down 'Two' card 50 times", "Beat down 'Two' card 77 times", "Beat down 'Two' card 100 times", "Beat down 'Two' card 200 times", "Beat down 'Two' card 500 times", "Poker lover", "Bad luck like cow", "Bad luck like dog", "King of 2 black", "Work hard play hard", "Bussiness man", "Richer no hard", "Billion $", "A lot of money", "Loser - Bad luck", "Loser - Like cow", "Loser - Stupid", "Loser - Dumb", "High skill", "One hundred win", "Gambler", "One thousand win", "Professional Player", "Challenge everyone", "Unmatched" };
            // The wealth entries name the game's currency, as the Vietnamese "Xu" does.
            _achievementsDescription = new string[] { "Win 3 match continuous", "Win 5 match continuous", "Win 10 match continuous", "Win 20 match continuous", "Win 30 match continuous", "Win 50 match continuous", "Beat down 'Two' card 10 times", "Beat down 'Two' card 20 times", "Beat down 'Two' card 50 times", "Beat down 'Two' card 77 times", "Beat down 'Two' card 100 times", "Beat down 'Two' card 200 times", "Beat down 'Two' card 500 times", "Play over 500 minutes", "So sad! Scooped 2 match continuous", "So sad! Scooped 5 match continuous", "Beat down 'Two Black' card 10 times", "Play 200 match", "Purchase $0.99", "Have 100 Billion " + _currency, "Have 22.000 Billion " + _currency, "Have 1000 Billion " + _currency, "Lose 3 match continuous", "Lose 5 match continuous", "Lose 10 match continuous", "Lose 20 match continuous", "Win 10 match", "Win 100 match", "Win 20 match", "Win 1000 match", "Win 50 match", "Win 10.000 match", "Win 200 match" };
            // Six medal names matching the Vietnamese order; _medalRequires and _medalInfos on the
            // next lines use the same indexes.
            _medalNames = new string[] { "The Gambler Order 4st class ", "The Gambler Order 3st class ", "The Gambler Order 2st class ", "The Gambler Order 1st class ", "Silver Legion of Honour ", "Golden Legion of Honour " };
            _medalRequires = new string[] { "Achieved more than 100 billion Chips", "Achieved more than 1000 billion Chips", "Achieved more than 10 trillion Chips", "Achieved more than 100 trillion Chips", "Has reached the total time playing over 24 hours and watched over 500 videos", "Has reached the total time playing over 120 hours and watched over 5000 videos" };
            _medalInfos = new string[] { "is the honor of SolroDor Casino. Used to reward players with excellent performance.", "is the honor of SolroDor Casino. Used to reward players with excellent performance.", "is the honor of SolroDor Casino. Used to reward players with excellent performance.", "is the honor of SolroDor Casino. Used to reward players with excellent performance.", "is the Nobel honor of SolroDor Casino. Used to reward the veteran players and made huge contributions to the Casino.", "is the highest honor of the SolroDor Casino. Used to reward the veteran players and make a great contribution to the Casino." };

            // Same layout as the Vietnamese table: eight result messages, six prices with a dollar
            // sign, then the bonus note.
            _purchase     = new string[] { "The system purchasing feature is unavailable", "A purchase was already in progress when a new purchase was requested", "The product is not available to purchase on the store", "Signature validation of the purchase's receipt failed", "The user opted to cancel rather than proceed with the purchase", "There was a problem with the payment", "A duplicate transaction error when the transaction has already been completed successfully", "A catch-all for unrecognized purchase problems", "$0.49", "$0.99", "$2.49", "$4.49", "$8.99", "$21.99",
                                          "*Bonus: Remove Ads" };
            // English suffixes in the same smallest-to-largest order as the Vietnamese ones, so a
            // caller's index gives the matching magnitude in either language.
            _moneyShort   = new string[] { "K", "Mi", "Bi" };
        }

        /// <summary>
        /// Replaces the shared instance with a freshly built one, which reads the language
        /// preference again. References obtained earlier still point to the old object and its
        /// arrays, so text should be fetched through Instance after a reset.
        /// </summary>
        public static void ResetNgonNgu() {
            _ngonNgu = new NgonNguFactory(); 
        }

        #region GET SIZE
        /// <summary>
        /// Each count goes through Instance, so it reflects the language loaded at that moment. For
        /// the guide chat table that is 11 in either language, giving indexes 0 to 10.
        /// </summary>
        public static int GuideChatCount {
            get { return Instance._guideChat.Length; }
        }
        /// <summary>
        /// Length of the two-entry reaction table, read from the current instance, so valid indexes
        /// are 0 and 1.
        /// </summary>
        public static int GuideChatSexCount {
            get { return Instance._sexyLily.Length; }
        }
        /// <summary>
        /// Reads the name pool length from the current instance; an index chosen from this bound
        /// stays valid after a reset only while both pools keep equal lengths.
        /// </summary>
        public static int NameCount {
            get { return Instance._names.Length; }
        }
        #endregion

    }
}
