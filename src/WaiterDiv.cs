/*
 * Runs a dealing minigame: the player swipes from the middle deck toward the seat whose turn it
 * is. Each accepted swipe flies a card to that seat and advances the turn. After 52 cards,
 * DealerSalary is added to the stored chips and a replay-or-exit choice appears. OnEnable resets
 * every counter and seats random players, and replaying simply calls it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WaiterDiv : MonoBehaviour {
	public GameObject backMiddle;
	public GameObject[] players;
	public GameObject[] backCards;

	public GameObject card;
	public GameObject baseMoney;
	public GameObject backMoney;
	public Animation handAnimation;
	public Text numberCardLeft;
	public PlayerAvatars playerAvatar;

	/// <summary>
	/// The swipe direction expected for each seat: seat 0 down-left, 1 right, 2 up, 3 left.
	/// </summary>
	Vector2[] seatDirections = new Vector2[4];
	/// <summary>
	/// Five reusable slots for cards in flight; the dealing step recycles slot 4.
	/// </summary>
	GameObject[] flyingCards = new GameObject[5];
	ThongSoVanBai _thongSoVanBai = new ThongSoVanBai(4, 10, 0, BigTwo.KieuChoi.DemLa);
	Config.Parameters _parameter = new Config.Parameters ();

	/// <summary>
	/// 180 means no accepted direction, so a click without movement deals nothing.
	/// </summary>
	float angle = 180f;
	Vector2 pos1 = Vector2.zero;
	Vector2 pos2 = Vector2.zero;
	Vector2 deltaPos = Vector2.zero;
	private bool swipeFromDeck = false;
	private int count = 0;
	private int numTurn = 0;
	private int turn = 0;

	private bool handComplete = true;

	public void OnEnable(){
		NotiBoard.FadeText (BigTwo.NgonNgu.NgonNguFactory.Instance.NoteDealer + " " + _parameter.DealerSalary.ToString("N0", Const.CultureXu) + " " + BigTwo.NgonNgu.NgonNguFactory.Instance.Currency);
		seatDirections [0] = new Vector2 (-1, -1);
		seatDirections [1] = new Vector2 (1, 0);
		seatDirections [2] = new Vector2 (0, 1);
		seatDirections [3] = new Vector2 (-1, 0);
		swipeFromDeck = false;
		count = 0;
		turn = 0;
		numTurn = 0;
		pos1 = Vector2.zero;
		pos2 = Vector2.zero;
		deltaPos = Vector2.zero;
		angle = 180f;
		destroyCard ();
		backMiddle.SetActive (true);
		InitPlayers ();
		handAnimation.gameObject.SetActive (true);
		handAnimation.clip = handAnimation.GetClip ("hand_div0");
		handAnimation.clip.legacy = true;
		handAnimation.wrapMode = WrapMode.Loop;
		handAnimation.Play ();
	}

	private void InitPlayers(){
		var players = new List<ThongTinNguoiChoi>();
		players.AddRange(Util.RandomNguoiChoi(_thongSoVanBai));

		playerAvatar.SetupPlayerAvatar (players);
	}

	void Update () {
		// Setting 53 marks that the end sequence has started, so it runs once instead of every
		// frame.
		if (numTurn >= 52) {
			if (numTurn == 52) {
				StartCoroutine (waitToNoti ());
				handAnimation.gameObject.SetActive (false);
				numTurn = 53;
			}
			return;
		}
		if (Input.GetMouseButtonDown (0)) {
			pos1 = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			PointerEventData pointerData = new PointerEventData(EventSystem.current)
			{
				position = Input.mousePosition
			};
			List<RaycastResult> results = new List<RaycastResult>();
			EventSystem.current.RaycastAll(pointerData, results);
			foreach (RaycastResult result in results) {
				// Only a press that begins on the middle deck counts as a swipe.
				if (result.gameObject == backMiddle) {
					swipeFromDeck = true;
					break;
				}
			}
		}

		if (Input.GetMouseButtonUp (0)) {		
			pos2 = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			if (swipeFromDeck) {
				deltaPos = new Vector2 (pos2.x - pos1.x, pos2.y - pos1.y);
				if (deltaPos != Vector2.zero) {
					// Vector2.Angle returns 0 to 180 degrees, so the test below means "within 30
					// degrees". A swipe of (100, 40) toward seat 1 gives about 21.8 degrees and
					// deals; (100, 100) gives 45 degrees and is rejected.
					angle = Vector2.Angle (seatDirections [turn], deltaPos);
				}
				if (angle > -30 && angle < 30) {
					flyingCards [count] = Instantiate (card.gameObject, handAnimation.transform.parent, true);
					flyingCards [count].transform.SetAsLastSibling ();
					flyingCards [count].SetActive (true);
					iTween.MoveTo (flyingCards [count], backCards [turn].transform.position, Const.ThoiGianPhatBai);
					Manager.Audio.Instance.PlaySoundDiv ();
					// Slots 0 to 3 keep their cards until reset; after that, every card lands in
					// slot 4 and is destroyed 0.2 s after its flight time.
					if (count >= 4) {
						GameObject.Destroy (flyingCards [count], Const.ThoiGianPhatBai + 0.2f);
					} else {
						count++;
					}
					handComplete = true;

					numTurn++;
					numberCardLeft.text = (52 - numTurn).ToString ();
					// The 52nd card leaves the turn and hand unchanged, and Update's end check
					// takes over on the next frame.
					if (numTurn >= 52) {
						return;
					}

					turn = (turn + 1) % 4;
					handAnimation.transform.SetAsLastSibling ();
					handAnimation.clip = handAnimation.GetClip ("hand_div" + turn);
					handAnimation.Play ();

					// Reset so the next zero-length swipe cannot reuse this angle.
					angle = 180;
				}
			}

			swipeFromDeck = false;
		}
	}


	public void OnCompleteHand(){
		Debug.Log ("complete!");
		handComplete = true;
	}


	IEnumerator waitToNoti(){
		yield return new WaitForSeconds(1.0f);
		// Choosing to play again reruns OnEnable for a fresh deal; declining leaves through
		// ExitWaiterDiv.
		NotiBoard.OpenNotiChoosen (BigTwo.NgonNgu.NgonNguFactory.Instance.WasRewarded + ": " + _parameter.DealerSalary + " " + BigTwo.NgonNgu.NgonNguFactory.Instance.Currency + "\n" + BigTwo.NgonNgu.NgonNguFactory.Instance.AgainQuestion + "?", BigTwo.NgonNgu.NgonNguFactory.Instance.Again, BigTwo.NgonNgu.NgonNguFactory.Instance.NoAgain, () => {
			Manager.Audio.Instance.PlaySoundClick();
			OnEnable ();
		}, () => {
			Manager.Audio.Instance.PlaySoundClick();
			ExitWaiterDiv ();
		});
		Manager.Audio.Instance.PlayAudio ("Join2");
		// The payout is saved as soon as the choice opens, whichever answer follows.
		ZPlayerPrefs.SetLong ("chipPlayer", ZPlayerPrefs.GetLong ("chipPlayer") + _parameter.DealerSalary);
		ZPlayerPrefs.Save ();
		ResetDiv ();
	}

	private void ResetDiv(){
		destroyCard ();
		numberCardLeft.text = "52";
		backMiddle.SetActive (true);
	}

	public void ExitWaiterDiv(){
		ResetDiv ();
		baseMoney.SetActive (true);
		backMoney.SetActive (true);
		// Deactivation stops Update; re-enabling restarts the game through OnEnable.
		this.gameObject.SetActive (false);
	}

	public void destroyCard(){
		// Only slots below count are visited; slots already destroyed by the timer read as null
		// and are skipped.
		for (int i = 0; i < count; i++) {
			if (flyingCards [i] != null) {
				GameObject.Destroy (flyingCards [i]);
			}
		}
	}
}
