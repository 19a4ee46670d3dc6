/*
 * Fills in the add-chips popup that both the menu and the play scene create, hidden, as
 * PopupThemXu. ThemXu wires three panels that replace one another: the main body with its dealer,
 * video and purchase buttons; the dealing game; and the price list of six store packs. Dealing
 * builds the four-seat dealing table and registers the swipe command and the line that tells where
 * the hand swipes. Each call of ThemXu also adds the banner-ad status line.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace BigTwo.Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Unit steps in screen axes; Direction adds them up for names joined by '-'.
        /// </summary>
        private static readonly Dictionary<string, Vector2> Directions = new Dictionary<string, Vector2>
        {
            { "up", new Vector2(0, 1) }, { "down", new Vector2(0, -1) }, { "left", new Vector2(-1, 0) }, { "right", new Vector2(1, 0) }
        };

        static partial void MenuChips(Transform canvas)
        {
            // The popup must already exist under the canvas: Menu creates it before it calls
            // MenuChips.
            ThemXu(canvas.Find("PopupThemXu").gameObject);
        }

        static partial void PlayChips(Transform canvas)
        {
            // The play scene likewise creates PopupThemXu before it calls PlayChips.
            ThemXu(canvas.Find("PopupThemXu").gameObject);
        }

        /// <summary>The add-chips popup: the balance, dealing, a rewarded video and the price list.</summary>
        private static void ThemXu(GameObject popup)
        {
            PopupThemXu themXu = popup.AddComponent<PopupThemXu>();
            themXu.Top = Obj("Top", popup.transform);
            themXu.TitleText = Label("ThemXuTitle", themXu.Top.transform);
            themXu.XuPlayer = Label("ThemXuChips", themXu.Top.transform);
            // Closing hides the whole popup, whichever panel is showing.
            Button("CloseThemXu", themXu.Top.transform, () => popup.SetActive(false));

            themXu.MainBody = Obj("MainBody", popup.transform);
            // The dealing and purchase panels start hidden; only the main body shows at first.
            themXu.ChiaBai = Obj("ChiaBai", popup.transform, false);
            themXu.NapCardBody = Obj("NapCardBody", popup.transform, false);
            // The lambda reads ButtonNapCard only when clicked, after this statement has stored
            // it. The button hides itself and the price list and brings the main body back,
            // undoing what Purchase does.
            themXu.ButtonNapCard = Button("ClosePurchase", popup.transform, () => { themXu.NapCardBody.SetActive(false); themXu.ButtonNapCard.SetActive(false); themXu.MainBody.SetActive(true); }).gameObject;
            // Dealer hides both the main body and the top bar, so the dealing game fills the
            // popup.
            themXu.DealerLabelText = Label("DealerLabel", Button("Dealer", themXu.MainBody.transform, () => { themXu.MainBody.SetActive(false); themXu.Top.SetActive(false); themXu.ChiaBai.SetActive(true); }).transform);
            themXu.ChiaBaiXu = Label("DealerReward", themXu.MainBody.transform);
            VideoPlatform video = Add<VideoPlatform>("WatchVideo", themXu.MainBody.transform);
            // The video object gets its own Button so the host can click WatchVideo by name.
            video.gameObject.AddComponent<Button>().onClick.AddListener(video.PlayVideoAd);
            themXu.WatchVideoLabelText = Label("WatchVideoLabel", video.transform);
            themXu.XemVideoXu = Label("VideoReward", themXu.MainBody.transform);
            // Purchase shows the price list together with its close button.
            themXu.PurchaseLabelText = Label("PurchaseLabel", Button("Purchase", themXu.MainBody.transform, () => { themXu.MainBody.SetActive(false); themXu.NapCardBody.SetActive(true); themXu.ButtonNapCard.SetActive(true); }).transform);

            // The price list: a pack button each, carrying the store's IAPButton as in the Unity scene.
            CardChargeManager charge = themXu.NapCardBody.AddComponent<CardChargeManager>();
            charge.TitleText = Label("PurchaseTitle", charge.transform);
            CardPrice prices = themXu.NapCardBody.AddComponent<CardPrice>();
            // Three parallel arrays of six, one entry per pack, filled in the loop below at the
            // same index.
            prices.Prices = new Text[6];
            prices.Gia = new Text[6];
            prices.Bonus = new Text[6];
            // Product id per pack: pack i gets ids[i], so Pack3 sells "50k".
            string[] ids = { "10k", "20k", "50k", "100k", "200k", "500k" };
            for (int i = 0; i < 6; i++)
            {
                IAPButton pack = Add<IAPButton>("Pack" + (i + 1), charge.transform);
                pack.productId = ids[i];
                // Every pack reports success and failure to the same charge manager.
                pack.onPurchaseComplete.AddListener(charge.PurchaseComplete);
                pack.onPurchaseFailed.AddListener(charge.PurchaseFailed);
                // A plain Button calls PurchaseProduct, so the host's click command can buy a
                // pack.
                pack.gameObject.AddComponent<Button>().onClick.AddListener(pack.PurchaseProduct);
                // Labels are numbered from 1 (Chips1 to Chips6) while the arrays are indexed 0 to
                // 5.
                prices.Prices[i] = Label("Chips" + (i + 1), pack.transform);
                prices.Gia[i] = Label("Price" + (i + 1), pack.transform);
                prices.Bonus[i] = Label("Bonus" + (i + 1), pack.transform);
            }
            // One banner line per popup; each scene builds the popup once.
            StatusLines.Add(Banner);

            Dealing(themXu);
        }

        /// <summary>The dealing game: swipe cards from the middle deck to the four seats.</summary>
        private static void Dealing(PopupThemXu themXu)
        {
            // The avatars first: Unity wakes an object's scripts in order, and WaiterDiv seats the players as it wakes.
            PlayerAvatars avatars = themXu.ChiaBai.AddComponent<PlayerAvatars>();
            // baseMoney and backMoney are the same two objects the Dealer button hides.
            WaiterDiv div = themXu.ChiaBai.AddComponent<WaiterDiv>();
            div.baseMoney = themXu.MainBody;
            div.backMoney = themXu.Top;
            Transform table = Obj("DealTable", div.transform).transform;
            div.backMiddle = Add<Image>("DealDeck", table).gameObject;
            ((RectTransform)div.backMiddle.transform).sizeDelta = new Vector2(80, 120);
            // The counter starts at 52, the full deck.
            div.numberCardLeft = Label("DealCardsLeft", div.backMiddle.transform, "52");
            // The flying card starts hidden.
            div.card = Add<Image>("DealtCard", table, false).gameObject;
            div.handAnimation = Add<Animation>("DealHand", table);
            div.playerAvatar = avatars;
            // The seat arrays hold four entries; the loop fills index i of each for seat i.
            avatars.PlayerObjs = new GameObject[4];
            avatars.AvatarImages = new Image[4];
            avatars.NameTexts = new Text[4];
            avatars.XuTexts = new Text[4];
            div.backCards = new GameObject[4];
            string[] seatWays = { "down-left", "right", "up", "left" };
            for (int i = 0; i < 4; i++)
            {
                GameObject seat = avatars.PlayerObjs[i] = Obj("DealSeat" + i, table);
                // Example: Direction("down-left") is (0,-1) + (-1,0) = (-1,-1), so seat 0 sits at
                // (-250,-250), farther from the deck than the other three, which sit 250 straight
                // out.
                seat.transform.localPosition = Direction(seatWays[i]) * 250;
                div.backCards[i] = Obj("DealBackCard", seat.transform);
                avatars.AvatarImages[i] = Add<Image>("DealAvatar", seat.transform);
                avatars.NameTexts[i] = Label("DealName" + i, seat.transform);
                avatars.XuTexts[i] = Label("DealChips" + i, seat.transform);
            }
            Button("DealBack", div.transform, div.ExitWaiterDiv);

            // A swipe: press on the deck this frame, release DIRECTION of it the next.
            Commands["swipe"] = arg =>
            {
                Vector3 from = div.backMiddle.transform.position;
                Input.mousePosition = from;
                Input.MouseDown = true;
                Engine.Frame();
                Input.mousePosition = from + (Vector3)(Direction(arg) * 200);
                Input.MouseUp = true;
            };
            // The ninth character of the playing clip's name is read as a digit 0 to 3 and used as
            // an index into seatWays.
            StatusLines.Add(() => div.handAnimation.gameObject.activeInHierarchy
                ? new[] { "the hand swipes " + seatWays[div.handAnimation.Playing[8] - '0'] }
                : new string[0]);
        }

        /// <summary>up, down, left, right or two joined by '-' (down-left).</summary>
        private static Vector2 Direction(string words)
        {
            // Unknown words add nothing and repeated words add up: "up-up" gives (0,2).
            Vector3 way = Vector3.zero;
            foreach (string word in words.Split('-'))
                if (Directions.TryGetValue(word, out Vector2 step)) way = way + step;
            return way;
        }

        /// <summary>The AdMob banner at the foot of the screen, once there is one.</summary>
        private static IEnumerable<string> Banner()
        {
            // Before any AdMobManager exists, no banner line is given at all.
            AdMobManager ads = Object.FindObjectOfType<AdMobManager>();
            if (ads == null) return new string[0];
            var banner = Field<BannerView>(ads, "bannerView");
            // A missing banner counts as hidden.
            return new[] { "banner ad: " + (banner?.IsShown == true ? "shown" : "hidden") };
        }
    }
}
