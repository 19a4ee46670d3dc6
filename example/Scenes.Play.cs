/*
 * Builds scene 2, the table: four seats with avatar, chat, emotion, money and play places, the
 * deck, the action buttons, Lily and the end-of-match video offer. Components are added in the
 * order RealPlay's dealing needs. TableWatch reads the built objects by name each frame, turns
 * changes into numbered notes, and gives them to the host with the hand and turn lines. The card
 * command taps the player's cards by position.
 */
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

namespace BigTwo.Example
{
    public static partial class Scenes
    {
        /// <summary>Scene 2, "Play": the table against three computer players.</summary>
        private static void Play()
        {
            Transform canvas = Canvases();
            Obj("ExitGame").AddComponent<ExitGame>();

            // RealPlay comes last: its Awake deals at once, through the other three.
            GameObject tableObject = Obj("Table", canvas);
            GameObjectManager table = tableObject.AddComponent<GameObjectManager>();
            PlayerAvatars avatars = tableObject.AddComponent<PlayerAvatars>();
            VideoPromoteManager promote = tableObject.AddComponent<VideoPromoteManager>();
            RealPlay play = tableObject.AddComponent<RealPlay>();

            table._boBaiMiddle = Add<Image>("Deck", canvas).gameObject;
            // TableWatch compares card sprites with this one to tell face-down cards from face-up
            // ones.
            table._boBaiMiddle.GetComponent<Image>().sprite = Resources.Load<Sprite>("CardBack");
            table._numberCardLeft = Label("CardsLeft", table._boBaiMiddle.transform);
            table._tempMatBai = Add<Image>("DealtCard", canvas).gameObject;
            table._matBaiVoHinh = Obj("Marker", canvas);
            // Parent of the four play places; TableWatch counts face-up cards under it to notice a
            // new round.
            Transform played = Obj("Played", canvas).transform;

            table.Players = new GameObject[4];
            table._viTriDanh = new GameObject[4];
            table._viTriTien = new GameObject[4];
            table._emotionImages = new Image[4];
            // Both names refer to the same array, so seats set on one are seen on the other.
            avatars.PlayerObjs = table.Players;
            avatars.AvatarImages = new Image[4];
            avatars.NameTexts = new Text[4];
            avatars.XuTexts = new Text[4];
            for (int i = 0; i < 4; i++)
            {
                // TableWatch looks up Chat, Avatar, Border and BackCard by these names, so
                // renaming them breaks its notes.
                GameObject seat = table.Players[i] = Obj("Seat" + i, canvas);
                Add<Image>("BackCard", seat.transform);
                Image avatar = avatars.AvatarImages[i] = Add<Image>("Avatar", seat.transform);
                Obj("Border", avatar.transform);
                Label("Seat" + i + "Says", Obj("Chat", seat.transform).transform);
                avatars.NameTexts[i] = Label("Name" + i, avatar.transform);
                avatars.XuTexts[i] = Label("Chips" + i, avatar.transform);
                table._emotionImages[i] = Add<Image>("Emotion" + i, avatar.transform, false);
                table._viTriTien[i] = Obj("MoneyPlace" + i, seat.transform);
                table._viTriDanh[i] = Obj("PlayPlace" + i, played);
            }
            // TableWatch reads the clips this source has played to report voice lines.
            table._voiceSources = Obj("Voice").AddComponent<AudioSource>();

            table._buttonDanh = Button("Hit", canvas, play.NguoiChoiDanhBai).gameObject;
            // Each label shares its button's name; Host.Visible looks for Button components, so
            // clicks still find the button.
            table._danhText = Label("Hit", table._buttonDanh.transform);
            table._buttonChoQua = Button("Pass", canvas, play.NguoiChoiChoQua).gameObject;
            table._choQuaText = Label("Pass", table._buttonChoQua.transform);
            table._buttonXepBai = Button("Sort", canvas, play.HanhDongXepBai).gameObject;
            table._sortText = Label("Sort", table._buttonXepBai.transform);
            table._buttonKetThuc = Button("End", canvas, play.KetThucTruyenThong).gameObject;
            table._endText = Label("End", table._buttonKetThuc.transform);
            // The fast-forward button hands over to the end button.
            table._buttonTua = Button("FastForward", canvas, () => { play.TuaTruyenThong(); table._buttonKetThuc.SetActive(true); }).gameObject;
            table._tuaText = Label("FastForward", table._buttonTua.transform);
            table._buttonChoiLai = Button("PlayAgain", canvas, play.ChoiLai).gameObject;
            table._choiTiepText = Label("PlayAgain", table._buttonChoiLai.transform);
            // Host's toggle command turns automatic play on and off through this listener.
            Toggle auto = Add<Toggle>("Auto", canvas);
            auto.onValueChanged.AddListener(play.BatTatAuto);
            table._autoHitText = Label("Auto", auto.transform);
            Button("Pause", canvas, play.PauseToggle);
            Button("Back", canvas, play.BackScene);

            GetParameterTopRight topRight = Add<GetParameterTopRight>("TopRight", canvas);
            topRight.bet = Label("Bet", topRight.transform);
            topRight.level = Label("Level", topRight.transform);
            topRight.type = Label("Type", topRight.transform);

            // Lily offers the end-of-match video; tapping her skips it.
            GuidePlay lily = Add<GuidePlay>("Lily", canvas);
            lily.gameObject.AddComponent<Button>();
            // Lily has no tour in this scene; both lists are empty.
            lily.listTouch = new GameObject[0];
            lily.listTexts = new string[0];
            lily.objGuide = Obj("LilyGuide", lily.transform);
            lily.objGuide.AddComponent<Animation>();
            lily.objChat = Obj("LilyChat", lily.transform);
            lily.objChat.AddComponent<Animator>();
            lily.objText = Label("LilySays", lily.objChat.transform).gameObject;

            // The video offer is a prefab in Unity: here a template under an inactive root.
            GameObject offer = Obj("VideoOffer", Obj("Prefabs", null, false).transform);
            offer.AddComponent<Image>();
            offer.AddComponent<Button>();
            // The offer's fill runs out on the clock unless the player answers first; then it disappears.
            offer.AddComponent<Animator>().states = "Appear=0.5>Filling; Filling=1/speedFill:FillingVideoExitBehavior>Idle; Idle; DisAppear=0.5:DisAppearBehavior>Gone";
            offer.AddComponent<FillVideoComponent>();
            Label("VideoOfferText", offer.transform);
            // The manager gets the offer template plus the canvas and top-right panel.
            promote.VideoPrefab = offer;
            promote.CanvasObj = canvas.gameObject;
            promote.TopRight = topRight.gameObject;
            table.VideoPromoteManager = promote;

            // Created hidden here; PlayChips below fills it in.
            table._popupThemXU = Obj("PopupThemXu", canvas, false);

            // A separate object, so the watcher stays out of the table's own components; it shares
            // the seat name labels.
            TableWatch watch = Obj("TableWatch").AddComponent<TableWatch>();
            watch.Table = table;
            watch.Names = avatars.NameTexts;
            Commands["card"] = arg =>
            {
                // "card 3" taps the third card from the left. Text that does not parse leaves n at
                // 0, so index -1 finds nothing and no card is tapped; a number past the hand does
                // the same.
                int.TryParse(arg, out int n);
                Hand(table.Players[0]).ElementAtOrDefault(n - 1)?.GetComponent<Button>().onClick.Invoke();
            };
            StatusLines.Add(watch.Lines);
            // Cards are buttons, so without this every card would print as its own button line;
            // the hand line lists them instead.
            QuietButtons.Add("LaBai(Clone)");
            // Must come after PopupThemXu exists.
            PlayChips(canvas);
        }

        /// <summary>The earning-chips helper fills in the add-chips popup (Canvas/PopupThemXu, inactive) here.</summary>
        static partial void PlayChips(Transform canvas);

        /// <summary>The cards a seat holds, as they lie on screen (left to right for seat 0).</summary>
        private static List<GameObject> Hand(GameObject seat)
        {
            // Only children with a Button count as cards, in child order.
            return seat.transform.Cast<Transform>().Where(t => t.GetComponent<Button>() != null).Select(t => t.gameObject).ToList();
        }

        /// <summary>The card (0..51) a card object shows: sprite Cards_k is card (k + 44) % 52, as GameObjectManager.LoadBoBai lays the sheet out.</summary>
        private static int Card(GameObject card)
        {
            // Substring(6) skips "Cards_". Examples: Cards_8 gives (8 + 44) % 52 = 0, the 3♦;
            // Cards_0 gives 44, the A♦; Cards_7 gives 51, the 2♠.
            return (int.Parse(card.GetComponent<Image>().sprite.name.Substring(6)) + 44) % 52;
        }

        /// <summary>A card's face as the player reads it, e.g. 10♥ (suits ♦ ♣ ♥ ♠ from low to high).</summary>
        private static string Face(GameObject card)
        {
            // Rank is card / 4 and suit is card % 4. Example: 37 gives rank index 9, Q, and suit
            // 1, ♣, so Q♣.
            return "3 4 5 6 7 8 9 10 J Q K A 2".Split(' ')[Card(card) / 4] + "♦♣♥♠"[Card(card) % 4];
        }

        /// <summary>
        /// The player's eyes on the table, frame by frame (not part of the scene): notes each seat's
        /// play, chat (pass, instant win), labels and flares (rank, chip change), emotion and voice
        /// line, and the interstitial ad; then gives those notes and the state lines the host
        /// prints: the hand (^ = raised), whose turn, and the cards every seat shows at the end.
        /// </summary>
        private sealed class TableWatch : MonoBehaviour
        {
            internal GameObjectManager Table;
            internal Text[] Names;
            private readonly List<string> _log = new List<string>();
            /// <summary>
            /// Each seat's hand as of the last update; null before the first, so nothing is
            /// reported as played then.
            /// </summary>
            private readonly List<GameObject>[] _held = new List<GameObject>[4];
            /// <summary>
            /// Last frame's flags, so a chat or emotion is noted only on the frame it appears.
            /// </summary>
            private readonly bool[] _chatting = new bool[4], _emoting = new bool[4];
            /// <summary>
            /// Effect clones already reported; HashSet.Add returns false for these, so each clone
            /// is noted once.
            /// </summary>
            private readonly HashSet<GameObject> _effects = new HashSet<GameObject>();
            /// <summary>
            /// Counts carried from the last update: voice clips reported, face-up cards on the
            /// table, notes numbered, ads shown.
            /// </summary>
            private int _voices, _faceUp, _events, _ads;

            /// <summary>The interstitial AdMobManager shows (the ad stand-in counts its shows).</summary>
            private static InterstitialAd Interstitial
            {
                get { return Field<InterstitialAd>(AdMobManager.Instance, "interstitial"); }
            }

            private void Update()
            {
                for (int i = 0; i < 4; i++)
                {
                    List<GameObject> held = Hand(Table.Players[i]);
                    // Cards held last time and missing now are taken as played, sorted from low to
                    // high.
                    List<GameObject> gone = _held[i]?.Except(held).OrderBy(Card).ToList();
                    if (gone?.Count > 0) Note(Names[i].text + " plays " + string.Join(" ", gone.Select(Face)));
                    _held[i] = held;
                    GameObject chat = Table.Players[i].transform.Find("Chat").gameObject;
                    if (chat.activeSelf && !_chatting[i]) Note(Names[i].text + ": " + chat.GetComponentInChildren<Text>().text);
                    _chatting[i] = chat.activeSelf;
                    // New active clones under the avatar; each prints its text, or, if it has no
                    // Text, its name without "(Clone)".
                    List<string> effects = Table.Players[i].transform.Find("Avatar").Cast<Transform>()
                        .Where(t => t.name.EndsWith("(Clone)") && t.gameObject.activeSelf && _effects.Add(t.gameObject))
                        .Select(t => t.GetComponent<Text>()?.text ?? t.name.Replace("(Clone)", "")).ToList();
                    if (effects.Count > 0) Note(Names[i].text + ": " + string.Join(" ", effects));
                    Image emotion = Table._emotionImages[i];
                    if (emotion.gameObject.activeSelf && !_emoting[i]) Note(Names[i].text + " shows " + emotion.sprite.name);
                    _emoting[i] = emotion.gameObject.activeSelf;
                }
                int ads = Interstitial.ShowCount;
                // Only a rise in the show count is noted, as one line per update however many
                // shows it covers.
                if (ads > _ads) Note("an ad is shown");
                _ads = ads;
                // Only the clips played since the last update.
                foreach (string clip in Table._voiceSources.Played.Skip(_voices)) Note("voice: " + clip);
                _voices = Table._voiceSources.Played.Count;
                Sprite back = Table._boBaiMiddle.GetComponent<Image>().sprite;
                int faceUp = Hand(Table._viTriDanh[0].transform.parent.gameObject).Count(c => c.GetComponent<Image>().sprite != back);
                // Fewer face-up cards than before means the table was cleared: for example 5, then
                // 0.
                if (faceUp < _faceUp) Note("new round");
                _faceUp = faceUp;
            }

            private void Note(string line)
            {
                // Numbers grow over the whole run, starting at #1, so every note is unique and the
                // host always prints it.
                _log.Add("#" + ++_events + " " + line);
            }

            internal IEnumerable<string> Lines()
            {
                // Catches up on changes since the last frame before the log is emptied.
                Update();
                var lines = new List<string>(_log);
                _log.Clear();
                // A card whose y is above its seat's y has been raised and gets a "^".
                lines.Add("hand: " + string.Join(" ", Hand(Table.Players[0]).Select(c => (c.transform.position.y > Table.Players[0].transform.position.y ? "^" : "") + Face(c))));
                for (int i = 0; i < 4; i++)
                {
                    Transform seat = Table.Players[i].transform, avatar = seat.Find("Avatar");
                    // The seat whose avatar border is on has the turn.
                    if (avatar.Find("Border").gameObject.activeSelf) lines.Add("turn: " + Names[i].text);
                    // Other seats' cards are listed only when their card back is hidden and they
                    // still hold cards.
                    if (i > 0 && !seat.Find("BackCard").gameObject.activeSelf && Hand(seat.gameObject).Count > 0)
                        lines.Add(Names[i].text + " holds " + string.Join(" ", Hand(seat.gameObject).Select(Face)));
                }
                return lines;
            }
        }
    }
}
