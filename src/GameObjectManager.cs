/*
 * Drives the on-screen side of a card table in Unity: it builds one card object per sprite,
 * animates cards from a middle deck to seats, into the play area and back into hands, and shows
 * turn borders, chat bubbles, money changes, rank effects, emotions and voice clips. Callers refer
 * to cards by index into _boBaiObj, whose order LoadBoBai fixes. Seat 0 is the local player, whose
 * cards are laid out in a row and clickable, while the other seats mostly get a card-back
 * animation. Outside code drives a round through SetMatchState, ChiaBai or DiChuyenLaBai, DanhBai
 * and KetThuc, and KetThuc starts a coroutine that handles promos, ads, the coin update and the
 * replay button. Three pieces of state are shared: _soBaiConLai drops by one for each card dealt,
 * _dsBaiDaDanh collects played cards per seat for later tinting and flipping, and _isKetThuc
 * changes how ThayDoiXu and HienThiBaiConLai display results.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BigTwo;
using BigTwo.NgonNgu;
using System.Collections;
using UnityEngine.Events;
using Manager;

public class GameObjectManager : MonoBehaviour
{
    public GameObject _boBaiMiddle;
    public GameObject _tempMatBai;
    public GameObject _matBaiVoHinh;
    public GameObject _buttonChoiLai;
    public GameObject _buttonDanh;
    public GameObject _buttonXepBai;
    public GameObject _buttonChoQua;
    public GameObject _buttonKetThuc;
    public GameObject _buttonTua;
    public GameObject _popupThemXU;
    /// <summary>
    /// Seat roots, indexed by player number; every per-seat array built in TimObject follows this
    /// order and length.
    /// </summary>
    public GameObject[] Players;
    public GameObject[] _viTriDanh;
    public GameObject[] _viTriHa;
    public GameObject[] _viTriTien;
    public Text _numberCardLeft;
    public Text _danhText;
    public Text _sortText;
    public Text _autoHitText;
    public Text _tuaText;
    public Text _endText;
    public Text _choiTiepText;
    public Text _choQuaText;
    public VideoPromoteManager VideoPromoteManager;

    public Image[] _emotionImages;
    public AudioSource _voiceSources;

    /// <summary>
    /// Per-seat children found by name under each entry of Players in TimObject.
    /// </summary>
    private GameObject[] _backCards;
    private GameObject[] _borderAvatars;
    private GameObject[] _chats;
    private GameObject[] _avatars;
    private GameObject _mainCanvas;
    /// <summary>
    /// The last card given a hand hint with a click callback in HienBanTay.
    /// </summary>
    private GameObject _laBaiAn;
    private GameObject preFlareLose, preTextDec, preFlareWin, preTextInc;

    /// <summary>
    /// Seat 0 cards currently raised; membership decides whether ChonLaBaiLenXuong raises or lowers
    /// a card.
    /// </summary>
    List<GameObject> _baiDaChon = new List<GameObject>();
    /// <summary>
    /// Every card object, indexed by the card numbers callers pass in.
    /// </summary>
    List<GameObject> _boBaiObj = new List<GameObject>();
    List<GameObject> _danhSachBanTay = new List<GameObject>();
    List<GameObject> _listTextParticle = new List<GameObject>();
    List<GameObject> _listTextMoney = new List<GameObject>();
    /// <summary>
    /// Cards each seat has played, kept so that LatUpBoBai can replace their sprites and
    /// BoiDenBaiDaDanh can tint them at the end.
    /// </summary>
    Dictionary<int, List<GameObject>> _dsBaiDaDanh = new Dictionary<int, List<GameObject>>();
    Dictionary<int, List<GameObject>> _dsBaiDaAn = new Dictionary<int, List<GameObject>>();

    /// <summary>
    /// Card size and sprite, taken from _boBaiObj[0] and used as the unit for all layout offsets.
    /// </summary>
    private Vector2 size;
    private Sprite cardSprite;
    private RealPlay _context;

    /// <summary>
    /// Last state given to SetMatchState; the click listeners added in ChiaBai ignore clicks while
    /// it is Null or KetThuc.
    /// </summary>
    MatchState _matchState;
    /// <summary>
    /// Count shown in _numberCardLeft; each dealt card lowers it by one, and RefreshSoBaiConLai
    /// hides the middle deck once it reaches zero.
    /// </summary>
    int _soBaiConLai = 52;
    bool _isKetThuc;
    /// <summary>
    /// Set the first time the Tua button is shown and never cleared by this class, so
    /// HetBaiTruyenThong shows that button only once.
    /// </summary>
    bool _activeButtonTua;

    void Awake()
    {
        // The order of these calls matters: LoadBoBai instantiates under _mainCanvas, KhoiTaoBien
        // inside BatDauVanBai reads _borderAvatars filled by TimObject, and size and cardSprite
        // need _boBaiObj to be populated first.
        _mainCanvas = GameObject.Find("Canvas");
        _context = GetComponent<RealPlay>();

        LoadBoBai();
        TimObject();

        size = _boBaiObj[0].GetComponent<RectTransform>().sizeDelta;
        cardSprite = _boBaiObj[0].GetComponent<Image>().sprite;

        BatDauVanBai();
        SetupObjBegin();
        
        Singleton<Audio>.Instance.PlaySoundJoin();

        SetText();
    }

    private void SetText()
    {
        _danhText.text = NgonNguFactory.Instance.Danh;
        _choQuaText.text = NgonNguFactory.Instance.ChoQua;
        _sortText.text = NgonNguFactory.Instance.SapXep;
        _tuaText.text = NgonNguFactory.Instance.TuaNhanh;
        _endText.text = NgonNguFactory.Instance.KetThuc;
        _choiTiepText.text = NgonNguFactory.Instance.NewMatch;
        _autoHitText.text = NgonNguFactory.Instance.AutoHit;
    }

    /// <summary>
    /// Puts all cards back on the middle deck and resets per-seat lists and the end flag for a new
    /// round.
    /// </summary>
    public void BatDauVanBai()
    {
        ChuyenHetBaiVaoGiua();
        KhoiTaoBien();
    }

    /// <summary>
    /// Creates one card object per sprite in Resources/Cards, starting at sprite index 8 and
    /// appending sprites 0 to 7 last. With 60 sprites, for example, _boBaiObj[0..51] hold sprites
    /// 8..59 and _boBaiObj[52..59] hold sprites 0..7, so _boBaiObj[0], used for size and
    /// cardSprite, is sprite 8.
    /// </summary>
    void LoadBoBai()
    {
        var laBaiRes = Resources.Load<GameObject>("LaBai");

        var listLaBai = Resources.LoadAll<Sprite>("Cards");
        for (int i = 8; i < listLaBai.Length; i++)
        {
            var laBai = listLaBai[i];
            var nLaBai = Instantiate<GameObject>(laBaiRes, _mainCanvas.transform);
            nLaBai.transform.localScale = Vector3.one * 2;
            nLaBai.transform.GetComponent<Image>().sprite = laBai;
            // Each new card goes to the front of the sibling list, so later cards draw behind
            // earlier ones.
            nLaBai.transform.SetAsFirstSibling();
            _boBaiObj.Add(nLaBai);
        }

        for (int i = 0; i < 8; i++)
        {
            var laBai = listLaBai[i];
            var nLaBai = Instantiate<GameObject>(laBaiRes, _mainCanvas.transform);
            nLaBai.transform.localScale = Vector3.one * 2;
            nLaBai.transform.GetComponent<Image>().sprite = laBai;
            nLaBai.transform.SetAsFirstSibling();
            _boBaiObj.Add(nLaBai);
        }
    }

    /// <summary>
    /// Gives every seat fresh empty played and taken lists and clears the turn borders. The keys
    /// run from 0 to Players.Length - 1, matching seat numbers.
    /// </summary>
    void KhoiTaoBien()
    {
        int i = 0;
        foreach (var child in Players)
        {
            _borderAvatars[i].SetActive(false);
            _dsBaiDaDanh[i] = new List<GameObject>();
            _dsBaiDaAn[i] = new List<GameObject>();
            _baiDaChon = new List<GameObject>();
            i++;
        }
        _isKetThuc = false;
    }

    /// <summary>
    /// Reparents each card to the middle deck with worldPositionStays false, so the zero local
    /// position stacks them all on the deck's origin.
    /// </summary>
    void ChuyenHetBaiVaoGiua()
    {
        foreach (var laBaiGO in _boBaiObj)
        {
            laBaiGO.transform.SetParent(_boBaiMiddle.transform, false);
            laBaiGO.transform.localPosition = Vector3.zero;
            laBaiGO.transform.SetAsFirstSibling();
        }
    }

    /// <summary>
    /// Needs every entry of Players to have BackCard, Avatar and Chat children and an Avatar/Border
    /// child, because Find returning null makes gameObject throw. Chat bubbles start hidden.
    /// </summary>
    void TimObject()
    {
        _backCards = new GameObject[Players.Length];
        _avatars = new GameObject[Players.Length];
        _chats = new GameObject[Players.Length];
        _borderAvatars = new GameObject[Players.Length];
        int index = 0;

        foreach (var p in Players)
        {
            _backCards[index] = p.transform.Find("BackCard").gameObject;
            _avatars[index] = p.transform.Find("Avatar").gameObject;
            _chats[index] = p.transform.Find("Chat").gameObject;
            _chats[index].SetActive(false);
            _borderAvatars[index] = _avatars[index].transform.Find("Border").gameObject;
            index++;
        }

        preFlareLose = Resources.Load<GameObject>("Particles/FlareLose");
        preTextDec = Resources.Load<GameObject>("Texts/MoneyDecrease");
        preFlareWin = Resources.Load<GameObject>("Particles/FlareWin");
        preTextInc = Resources.Load<GameObject>("Texts/MoneyIncrease");
    }

    /// <summary>
    /// Toggles action buttons for the given state. States not listed here are only stored, which
    /// still affects the click guard in ChiaBai.
    /// </summary>
    public void SetMatchState(MatchState matchState)
    {
        _matchState = matchState;
        switch (matchState)
        {
            case MatchState.ChiaBai:
                _buttonDanh.SetActive(false);
                _buttonChoiLai.SetActive(false);
                _buttonChoQua.SetActive(false);
                _buttonTua.SetActive(false);
                _buttonKetThuc.SetActive(false);
                break;
            case MatchState.BatDauVan:
                _buttonXepBai.SetActive(true);
                _buttonChoQua.SetActive(false);
                break;
            case MatchState.ChoNguoiKhac:
                _buttonDanh.SetActive(false);
                _buttonChoQua.SetActive(false);
                break;
            case MatchState.DanhXong:
                _buttonDanh.SetActive(false);
                _buttonChoQua.SetActive(false);
                break;
            case MatchState.Danh:
                _buttonDanh.SetActive(true);
                _buttonChoQua.SetActive(true);
                break;
            case MatchState.KetThuc:
                _buttonXepBai.SetActive(false);
                _buttonTua.SetActive(false);
                _buttonKetThuc.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// For seat 0, the cards animate in through a coroutine and each one gets a click listener that
    /// forwards its index to chonLaBai. The local laBai inside the loop gives each lambda its own
    /// card number.
    /// </summary>
    public void ChiaBai(int indexP, List<int> danhSachBai, Action<int> chonLaBai = null)
    {
        if (indexP == 0)
        {
            StartCoroutine(HienThiChiaBai(danhSachBai));
            for (int i = 0; i < danhSachBai.Count; i++)
            {
                int laBai = danhSachBai[i];
                _boBaiObj[laBai].GetComponent<Button>().onClick.AddListener(() =>
                {
                    if (_matchState != MatchState.Null && _matchState != MatchState.KetThuc)
                        UpDownLaBai(chonLaBai, laBai);
                });
            }

        }
        else
        {
            // For other seats, each card is reparented under the seat, pushed to the front of the
            // sibling list and snapped to the back-card position with an iTween move of zero
            // duration.
            for (int i = 0; i < danhSachBai.Count; i++)
            {
                int laBai = danhSachBai[i];
                _boBaiObj[laBai].transform.SetParent(Players[indexP].transform);
                _boBaiObj[laBai].transform.SetAsFirstSibling();

                // _matBaiVoHinh serves as a movable target: it is placed in the seat's local space
                // so its world position can be handed to iTween.MoveTo, which takes world
                // coordinates.
                _matBaiVoHinh.transform.SetParent(Players[indexP].transform);
                _matBaiVoHinh.transform.localPosition = _backCards[indexP].transform.localPosition;
                iTween.MoveTo(_boBaiObj[laBai], _matBaiVoHinh.transform.position, 0);
            }
        }
    }

    void UpDownLaBai(Action<int> chonLaBai, int labai)
    {
        chonLaBai(labai);
    }

    /// <summary>
    /// Deals in rounds: for each card index k, every seat takes one step, and each step waits
    /// Const.ThoiGianChiaBai and lowers the remaining count. With 4 seats and 13 cards this gives
    /// 52 steps, bringing 52 down to 0, at which point RefreshSoBaiConLai hides the middle deck.
    /// </summary>
    IEnumerator HienThiChiaBai(List<int> danhSachBai)
    {
        _backCards[0].SetActive(false);
        for (int k = 0; k < danhSachBai.Count; k++)
        {
            for (int indexP = 0; indexP < Players.Length; indexP++)
            {
                Vector3 newVector3 = Vector3.zero;
                // Read for every seat but used only by seat 0; other seats animate the shared
                // _tempMatBai card back instead.
                int laBai = danhSachBai[k];
                if (indexP == 0)
                {
                    // Seat 0 cards line up to the right of the back card: card k sits 20 + k *
                    // size.x * Const.HienThiBai_X local units across, so k = 0 is at 20.
                    newVector3 = new Vector3(20f + k * size.x * Const.HienThiBai_X, 0f, 0f);

                    _boBaiObj[laBai].transform.SetParent(Players[indexP].transform);
                    _boBaiObj[laBai].transform.localScale = Vector2.one * Const.ScaleSizeLaBai;
                    _boBaiObj[laBai].transform.SetAsLastSibling();

                    _matBaiVoHinh.transform.SetParent(Players[indexP].transform);
                    _matBaiVoHinh.transform.localPosition = _backCards[indexP].transform.localPosition + newVector3;
                    iTween.MoveTo(_boBaiObj[laBai], _matBaiVoHinh.transform.position, Const.ThoiGianPhatBai);

                    _soBaiConLai--;
                    RefreshSoBaiConLai();
                    
                }
                else
                {
                    _tempMatBai.transform.localPosition = Vector3.zero;
                    _tempMatBai.GetComponent<Image>().enabled = true;
                    iTween.MoveTo(_tempMatBai, _backCards[indexP].transform.position, Const.ThoiGianPhatBai);
                    _soBaiConLai--;
                    RefreshSoBaiConLai();
                }
                
                Singleton<Audio>.Instance.PlaySoundDiv();
                yield return new WaitForSeconds(Const.ThoiGianChiaBai);
            }
            
        }
        // Hides _tempMatBai once dealing ends, because SetupObjBegin turned it on.
        RefreshSoBaiConLai();
        _tempMatBai.SetActive(false);
    }

    /// <summary>
    /// Toggles a seat 0 card between the hand's baseline height, which is Players[0]'s world y, and
    /// that height plus Const.UpDownLaBai, tinting raised cards and tracking them in _baiDaChon.
    /// </summary>
    public void ChonLaBaiLenXuong(int laBai)
    {
        Singleton<Audio>.Instance.PlayAudio("Click");
        float height = Players[0].transform.position.y;
        if (_baiDaChon.Contains(_boBaiObj[laBai]))
        {
            var oldPos = _boBaiObj[laBai].transform.position;
            _boBaiObj[laBai].transform.position = new Vector3(oldPos.x, height, oldPos.z);
            _boBaiObj[laBai].GetComponentInChildren<Image>().color = Color.white;
            _baiDaChon.Remove(_boBaiObj[laBai]);
        }
        else
        {
            var oldPos = _boBaiObj[laBai].transform.position;
            _boBaiObj[laBai].transform.position = new Vector3(oldPos.x, height + Const.UpDownLaBai, oldPos.z);
            _boBaiObj[laBai].GetComponentInChildren<Image>().color = Const.BoiDenLaBai_Nhat;
            _baiDaChon.Add(_boBaiObj[laBai]);
        }
    }

    /// <summary>
    /// Lays out a seat's remaining cards face-up around its back card, then hides that back card.
    /// Seat 0 uses a row to the right, seat 2 a row to the left, and every other seat a vertical
    /// column.
    /// </summary>
    public void HienThiBaiConLai(int indexP, List<int> danhSachBai)
    {
        for (int i = 0; i < danhSachBai.Count; i++)
        {
            Vector3 newVector3 = Vector3.zero;
            if (indexP == 0)
            {
                newVector3 = new Vector3(20f + i * size.x * Const.HienThiBai_X, 0f, 0f);
            }
            else if (indexP == 2)
            {
                // Seat 2 row ends at the back card: with 3 cards, i = 0, 1, 2 give x multipliers
                // -2, -1, 0 times size.x / Const.HienThiBai_X.
                newVector3 = new Vector3((-danhSachBai.Count + i + 1) * size.x / Const.HienThiBai_X, 0f, 0f);
            }
            else
            {
                // Column step is size.y / 1.5 going down. With 3 cards, i = 0 gives -size.y + 2 *
                // size.y = size.y, and i = 2 gives -size.y + size.y / 1.5, which is about -size.y
                // / 3.
                newVector3 = new Vector3(0f, -size.y * danhSachBai.Count / 3 + (danhSachBai.Count - i) * size.y / 1.5f, 0);
            }

            int laBai = danhSachBai[i];
            _boBaiObj[laBai].transform.SetParent(Players[indexP].transform);
            // Every card is tinted first. Seat 0 cards are reset to white only while the round has
            // not ended, so at the end the local hand stays tinted.
            _boBaiObj[laBai].GetComponent<Image>().color = Const.BoiDenLaBai_Nhat;


            if (indexP == 0)
            {
                if (!_isKetThuc)
                    _boBaiObj[laBai].GetComponentInChildren<Image>().color = Color.white;
                _boBaiObj[laBai].transform.localScale = Vector2.one * Const.ScaleSizeLaBai;
                // Raised selections no longer match the new layout, so the selection list is
                // emptied.
                _baiDaChon.Clear();
            }
            else
            {
                _boBaiObj[laBai].transform.localScale = Vector2.one * 2;
            }
            _boBaiObj[laBai].transform.SetAsLastSibling();

            _matBaiVoHinh.transform.SetParent(Players[indexP].transform);
            _matBaiVoHinh.transform.localPosition = _backCards[indexP].transform.localPosition + newVector3;
            iTween.MoveTo(_boBaiObj[laBai], _matBaiVoHinh.transform.position, Const.ThoiGianPhatBai);
        }
        _backCards[indexP].SetActive(false);
    }

    /// <summary>
    /// Highlights only the given seat's avatar border by hiding all of them first.
    /// </summary>
    public void SetBorderDenLuot(int indexP)
    {
        foreach (var b in _borderAvatars)
        {
            b.SetActive(false);
        }

        _borderAvatars[indexP].SetActive(true);
    }

    public void HienThiChoQua(int indexP)
    {
        _chats[indexP].GetComponentInChildren<Text>().text = NgonNguFactory.Instance.BoLuot;
        _chats[indexP].SetActive(true);
    }

    public void Chat(int indexP, string content)
    {
        _chats[indexP].GetComponentInChildren<Text>().text = content;
        _chats[indexP].SetActive(true);
    }

    /// <summary>
    /// Adds a hand-animation prefab as a hint. A laBai of -1 targets the middle deck at full scale,
    /// 0.5 card height below its centre. Any other value targets that card at half scale, a quarter
    /// card height below, and makes clicking the card call anBai.
    /// </summary>
    public void HienBanTay(int indexPlayer, int laBai, Action anBai = null)
    {
        GameObject goHoldingHand;
        Vector3 newVector3 = Vector3.one;
        float height = -size.y / 2;
        if (laBai == -1)
        {
            goHoldingHand = _boBaiMiddle;
            newVector3 = Vector3.one;
            height = -size.y / 2;
        }
        else
        {
            goHoldingHand = _boBaiObj[laBai];
            newVector3 = Vector3.one / 2;
            height = -size.y / 4;
            _laBaiAn = goHoldingHand;
            _laBaiAn.GetComponent<Button>().onClick.AddListener(() =>
            {
                anBai();
            });
        }
        var pref = Resources.Load<GameObject>("Prefab/HandAnimate");
        GameObject newHand = Instantiate<GameObject>(pref, goHoldingHand.transform);
        newHand.transform.localPosition = new Vector3(0, height, 0);
        newHand.transform.localScale = newVector3;
        _danhSachBanTay.Add(newHand);
    }

    /// <summary>
    /// Destroys every hint hand created by HienBanTay and forgets them.
    /// </summary>
    public void XoaHetBanTay()
    {
        for (int i = 0; i < _danhSachBanTay.Count; i++)
        {
            Destroy(_danhSachBanTay[i]);
        }
        _danhSachBanTay.Clear();
    }

    /// <summary>
    /// Moves one drawn card to a seat. For seat 0, soLaBai is the hand size after the draw, so the
    /// card lands in slot soLaBai - 1 of the row used by HienThiChiaBai: for example, 14 gives 20 +
    /// 13 * size.x * Const.HienThiBai_X, right after 13 dealt cards.
    /// </summary>
    public void DiChuyenLaBai(int indexP, int laBai, int soLaBai = 0, Action<int> chonLaBai = null)
    {
        _boBaiObj[laBai].transform.SetParent(Players[indexP].transform, true);
        if (indexP != 0)
        {
            // Other seats get the card placed directly at the back card at scale 2 and sent to the
            // front of the sibling list, while the _tempMatBai card back flies there for the
            // visible animation.
            _tempMatBai.transform.localPosition = Vector3.zero;
            _tempMatBai.GetComponent<Image>().enabled = true;

            _boBaiObj[laBai].transform.localPosition = _backCards[indexP].transform.localPosition;
            _boBaiObj[laBai].transform.localScale = Vector2.one * 2;
            _boBaiObj[laBai].transform.SetAsFirstSibling();

            iTween.MoveTo(_tempMatBai, _backCards[indexP].transform.position, Const.ThoiGianPhatBai);
        }
        else
        {
            _matBaiVoHinh.transform.SetParent(Players[indexP].transform, true);
            var newVector3 = new Vector3(20f + (soLaBai - 1) * size.x * Const.HienThiBai_X, 0f, 0f);
            _matBaiVoHinh.transform.localPosition = _backCards[indexP].transform.localPosition + newVector3;
            _boBaiObj[laBai].transform.localScale = Vector2.one * Const.ScaleSizeLaBai;
            _boBaiObj[laBai].transform.SetAsLastSibling();

            _boBaiObj[laBai].GetComponent<Button>().onClick.AddListener(() =>
            {
                UpDownLaBai(chonLaBai, laBai);
            });

            iTween.MoveTo(_boBaiObj[laBai], _matBaiVoHinh.transform.position, Const.ThoiGianPhatBai);
        }

        _soBaiConLai--;
        RefreshSoBaiConLai();
        Singleton<Audio>.Instance.PlaySoundClick();
    }

    /// <summary>
    /// Sends a played hand to the middle area. One random offset, up to 0.7 sideways and 0.4 up or
    /// down, is drawn per call, so the whole hand shifts together.
    /// </summary>
    public void DanhBai(int indexP, HitCard h, int soLaHited)
    {
        float offSet = UnityEngine.Random.Range(-0.7f, 0.7f);
        float height = UnityEngine.Random.Range(-0.4f, 0.4f);
        int iBaiDaDanh = 0;
        foreach (int laBai in h.ListCard)
        {
            _boBaiObj[laBai].GetComponentInChildren<Image>().color = Color.white;
            _boBaiObj[laBai].transform.SetParent(_viTriDanh[indexP].transform.parent, true);
            _boBaiObj[laBai].transform.localScale = Vector2.one * Const.ScaleSizeLaBai_DaDanh;
            // Played cards lose their click listeners, so they can no longer be selected.
            _boBaiObj[laBai].GetComponent<Button>().onClick.RemoveAllListeners();
            _boBaiObj[laBai].transform.SetAsLastSibling();
            // Spreads the cards around the jittered centre using integer half of the count: 5
            // cards give positions -2 to 2, while 4 cards give -2 to 1, which leans left.
            var newVector3 = new Vector3(size.x / 1.5f * (iBaiDaDanh - h.ListCard.Count / 2) / cardSprite.pixelsPerUnit + offSet, height, 0f);

            iTween.MoveTo(_boBaiObj[laBai], _boBaiMiddle.transform.position + newVector3, Const.ThoiGianPhatBai);
            _dsBaiDaDanh[indexP].Add(_boBaiObj[laBai]);

            iBaiDaDanh++;
        }
        if (indexP == 0)
            _baiDaChon.Clear();
        
        Singleton<Audio>.Instance.PlaySoundHitCard();
    }

    /// <summary>
    /// Gives every played card the sprite of the first Image found on the middle deck, then hides
    /// all chat bubbles.
    /// </summary>
    public void LatUpBoBai()
    {
        foreach (var _dsBaiDanh in _dsBaiDaDanh)
        {
            foreach (var b in _dsBaiDanh.Value)
            {
                b.GetComponent<Image>().sprite = _boBaiMiddle.GetComponentInChildren<Image>().sprite;
            }
        }
        foreach (var c in _chats)
        {
            c.SetActive(false);
        }
    }

    /// <summary>
    /// Shows a money change above each avatar, replacing any labels still shown. During play, zero
    /// entries are skipped and labels expire after Const.TimeChangeXu. After KetThuc, every entry
    /// is shown, including zero with the decrease prefab and no sign, and labels stay until the
    /// next call.
    /// </summary>
    public void ThayDoiXu(List<long> soTienThayDoi)
    {
        var preDec = Resources.Load<GameObject>("Texts/MoneyDecrease");
        var preInc = Resources.Load<GameObject>("Texts/MoneyIncrease");

        XoaAllTextMoney();
        for (int i = 0; i < soTienThayDoi.Count; i++)
        {
            if (soTienThayDoi[i] != 0 || _isKetThuc)
            {
                GameObject newMoney;
                string sign = "";
                if (soTienThayDoi[i] > 0)
                {
                    newMoney = Instantiate<GameObject>(preInc, _avatars[i].transform, false);
                    sign = "+";
                }
                else
                {
                    newMoney = Instantiate<GameObject>(preDec, _avatars[i].transform, false);
                }
                newMoney.GetComponent<Text>().text = sign + soTienThayDoi[i].ToString("N0");

                // At the end, seat 0 shows a doubled win as half plus "x2". For example, losses of
                // -100, -50 and -50 sum to -200, so a gain of 400 matches and shows "+200x2". When
                // this check runs it reads entries 1 to 3.
                if (i == 0 && _isKetThuc && soTienThayDoi[0] > 0 && soTienThayDoi[0] == -(soTienThayDoi[1] + soTienThayDoi[2] + soTienThayDoi[3]) * 2)
                {
                    newMoney.GetComponent<Text>().text = sign + (soTienThayDoi[0] / 2).ToString("N0") + "x2";
                }

                newMoney.GetComponent<Canvas>().overrideSorting = true;
                newMoney.GetComponent<Canvas>().sortingLayerName = "UI";
                newMoney.GetComponent<Canvas>().sortingOrder = 1;
                iTween.MoveTo(newMoney, _viTriTien[i].transform.position, 0);
                if (!_isKetThuc)
                    Destroy(newMoney, Const.TimeChangeXu);
                _listTextMoney.Add(newMoney);
            }
        }

        // Picks one sound based only on seat 0: Aww or Clap during play, and Lose, Win or
        // GoodResult after the end.
        if (!_isKetThuc)
        {
            if (soTienThayDoi[0] < 0)
            {
                Singleton<Audio>.Instance.PlayAudio("Aww");
            }
            else
            {
                Singleton<Audio>.Instance.PlayAudio("Clap");
            }
        }
        else
        {
            if (soTienThayDoi[0] < 0)
            {
                Singleton<Audio>.Instance.PlayAudio("Lose");
            }
            else if (soTienThayDoi[0] > 0)
            {
                Singleton<Audio>.Instance.PlayAudio("Win");
            }
            else
            {
                Singleton<Audio>.Instance.PlayAudio("GoodResult");
            }
        }
    }

    /// <summary>
    /// Shows per-seat rank effects when seats run out of cards. Ranks 1 to 3 also hide the seat's
    /// back card, rank 5 keeps it, and any other value adds nothing. Keys 0 to Count - 1 must all
    /// exist, or the dictionary lookup throws.
    /// </summary>
    public void HetBaiTruyenThong(Dictionary<int, int> dsXepHang)
    {
        XoaAllTextVaParticle();

        // The Tua button appears once seat 0 reaches rank 1 or 2.
        if (dsXepHang[0] == 1 || dsXepHang[0] == 2)
        {
            if (!_activeButtonTua)
            {
                _buttonTua.SetActive(true);
                _activeButtonTua = true;
            }
        }

        for (int i = 0; i < dsXepHang.Count; i++)
        {
            GameObject flare = null, text = null;
            Debug.Log("Xep hang nguoi choi: " + i + ":" + dsXepHang[i]);
            switch (dsXepHang[i])
            {
                case 1:
                    flare = Instantiate<GameObject>(preFlareWin, _avatars[i].transform, false);
                    text = Instantiate<GameObject>(preTextInc, _avatars[i].transform, false);
                    text.GetComponent<Text>().text = NgonNguFactory.Instance.Nhat.ToUpper();
                    _backCards[i].SetActive(false);
                    break;
                case 2:
                    flare = Instantiate<GameObject>(preFlareWin, _avatars[i].transform, false);
                    text = Instantiate<GameObject>(preTextInc, _avatars[i].transform, false);
                    text.GetComponent<Text>().text = NgonNguFactory.Instance.Nhi.ToUpper();
                    _backCards[i].SetActive(false);
                    break;
                case 3:
                    flare = Instantiate<GameObject>(preFlareLose, _avatars[i].transform, false);
                    text = Instantiate<GameObject>(preTextDec, _avatars[i].transform, false);
                    text.GetComponent<Text>().text = NgonNguFactory.Instance.Ba.ToUpper();
                    _backCards[i].SetActive(false);
                    break;
                case 5:
                    flare = Instantiate<GameObject>(preFlareLose, _avatars[i].transform, false);
                    text = Instantiate<GameObject>(preTextDec, _avatars[i].transform, false);
                    text.GetComponent<Text>().text = NgonNguFactory.Instance.Cong.ToUpper();
                    break;
            }

            if (text != null)
            {
                text.GetComponent<Text>().resizeTextForBestFit = true;
                text.GetComponent<Text>().horizontalOverflow = HorizontalWrapMode.Wrap;
                text.GetComponent<Canvas>().overrideSorting = true;
                text.GetComponent<Canvas>().sortingLayerName = "UI";
                text.GetComponent<Canvas>().sortingOrder = 1;
                _listTextParticle.Add(text);
            }

            if (flare != null)
            {
                flare.GetComponent<Canvas>().overrideSorting = true;
                flare.GetComponent<Canvas>().sortingLayerName = "UI";
                flare.GetComponent<Canvas>().sortingOrder = 0;
                _listTextParticle.Add(flare);
            }
        }
    }

    /// <summary>
    /// Ends the round: it sets _isKetThuc first so later ThayDoiXu and HienThiBaiConLai calls use
    /// end-of-round display, clears leftover effects, then for each seat tints its played cards and
    /// adds a rank label and flare. Codes 51 to 54 also post a chat line. Code 2 picks win or lose
    /// effects from that seat's money sign, and unknown codes fall to VeBet.
    /// </summary>
    public void KetThuc(KetThucType kieuKT, List<long> soTienThayDoi, Dictionary<int, int> dsXepHang)
    {
        _isKetThuc = true;
        SetupObjEnd();
        for (int i = 0; i < dsXepHang.Count; i++)
        {
            BoiDenBaiDaDanh(i);
            Debug.Log("Xep hang nguoi choi: " + i + ":" + dsXepHang[i]);
            GameObject flare = null, text = null;
            switch (dsXepHang[i])
            {
                case 51:
                    Chat(i, NgonNguFactory.Instance.TuQuy + " 2");
                    flare = Instantiate<GameObject>(preFlareWin, _avatars[i].transform, false);
                    text = Instantiate<GameObject>(preTextInc, _avatars[i].transform, false);
                    text.GetComponent<Text>().text = NgonNguFactory.Instance.AnTrang.ToUpper();
                    break;
                case 52:
                    Chat(i, NgonNguFactory.Instance.SanhRong);
                    flare = Instantiate<GameObject>(preFlareWin, _avatars[i].transform, false);
                    text = Instantiate<GameObject>(preTextInc, _avatars[i].transform, false);
                    text.GetComponent<Text>().text = NgonNguFactory.Instance.AnTrang.ToUpper();
                    break;
                case 53:
                    Chat(i, NgonNguFactory.Instance.NamDoiThong);
                    flare = Instantiate<GameObject>(preFlareWin, _avatars[i].transform, false);
                    text = Instantiate<GameObject>(preTextInc, _avatars[i].transform, false);
                    text.GetComponent<Text>().text = NgonNguFactory.Instance.AnTrang.ToUpper();
                    break;
                case 54:
                    Chat(i, NgonNguFactory.Instance.LucPheBon);
                    flare = Instantiate<GameObject>(preFlareWin, _avatars[i].transform, false);
                    text = Instantiate<GameObject>(preTextInc, _avatars[i].transform, false);
                    text.GetComponent<Text>().text = NgonNguFactory.Instance.AnTrang.ToUpper();
                    break;
                case 1:
                    flare = Instantiate<GameObject>(preFlareWin, _avatars[i].transform, false);
                    text = Instantiate<GameObject>(preTextInc, _avatars[i].transform, false);
                    text.GetComponent<Text>().text = NgonNguFactory.Instance.Nhat.ToUpper();
                    break;
                case 2:
                    if (soTienThayDoi[i] < 0)
                    {
                        flare = Instantiate<GameObject>(preFlareLose, _avatars[i].transform, false);
                        text = Instantiate<GameObject>(preTextDec, _avatars[i].transform, false);
                    }
                    else
                    {
                        flare = Instantiate<GameObject>(preFlareWin, _avatars[i].transform, false);
                        text = Instantiate<GameObject>(preTextInc, _avatars[i].transform, false);
                    }
                    text.GetComponent<Text>().text = NgonNguFactory.Instance.Nhi.ToUpper();
                    break;
                case 3:
                    flare = Instantiate<GameObject>(preFlareLose, _avatars[i].transform, false);
                    text = Instantiate<GameObject>(preTextDec, _avatars[i].transform, false);
                    text.GetComponent<Text>().text = NgonNguFactory.Instance.Ba.ToUpper();
                    break;
                case 5:
                    flare = Instantiate<GameObject>(preFlareLose, _avatars[i].transform, false);
                    text = Instantiate<GameObject>(preTextDec, _avatars[i].transform, false);
                    text.GetComponent<Text>().text = NgonNguFactory.Instance.Cong.ToUpper();
                    break;
                case -1:
                    flare = Instantiate<GameObject>(preFlareLose, _avatars[i].transform, false);
                    text = Instantiate<GameObject>(preTextDec, _avatars[i].transform, false);
                    text.GetComponent<Text>().text = NgonNguFactory.Instance.DenBai.ToUpper();
                    break;
                default:
                    flare = Instantiate<GameObject>(preFlareLose, _avatars[i].transform, false);
                    text = Instantiate<GameObject>(preTextDec, _avatars[i].transform, false);
                    text.GetComponent<Text>().text = NgonNguFactory.Instance.VeBet.ToUpper();
                    break;
            }

            // Each branch of the switch, including default, creates both text and flare, so these
            // lines run for every seat.
            text.GetComponent<Text>().resizeTextForBestFit = true;
            text.GetComponent<Text>().horizontalOverflow = HorizontalWrapMode.Wrap;
            text.GetComponent<Canvas>().overrideSorting = true;
            text.GetComponent<Canvas>().sortingLayerName = "UI";
            text.GetComponent<Canvas>().sortingOrder = 1;
            flare.GetComponent<Canvas>().overrideSorting = true;
            flare.GetComponent<Canvas>().sortingLayerName = "UI";
            flare.GetComponent<Canvas>().sortingOrder = 0;
            _listTextParticle.Add(flare);
            _listTextParticle.Add(text);
        }

        StartCoroutine(ShowVideoKetThuc(soTienThayDoi));
    }

    /// <summary>
    /// Waits Const.ThoiGianChoAI, then offers a win or lose promo video based on seat 0's money,
    /// and waits until it is done and filling is done if one was shown. When zero money changes, no
    /// promo is offered.
    /// </summary>
    IEnumerator ShowVideoKetThuc(List<long> soTienThayDoi)
    {
        yield return new WaitForSeconds(Const.ThoiGianChoAI);

        bool showedVideoPromote = false;
        if (soTienThayDoi[0] > 0)
        {
            if (VideoPromoteManager.ShowEndGamePromoteWin())
            {
                showedVideoPromote = true;
                yield return new WaitUntil(() => VideoPromoteManager.isDone && VideoPromoteManager.isFillingDone);
            }
        }
        else if (soTienThayDoi[0] < 0)
        {
            if (VideoPromoteManager.ShowEndGamePromoteLose())
            {
                showedVideoPromote = true;
                yield return new WaitUntil(() => VideoPromoteManager.isDone && VideoPromoteManager.isFillingDone);
            }
        }

        yield return new WaitForSeconds(0.5f);

        Debug.Log(VideoPromoteManager.isRewarded);
        // Coins are updated here unless a promo was shown and rewarded. The interstitial is tried
        // only when no promo was shown, after a 1.5 second loading notice.
        if (!showedVideoPromote)
        {
            _context.UpdateXu();

            //Show interstitial banner
            if (Singleton<AdMobManager>.Instance.IsLoadInterstitial())
            {
                NotiBoard.OpenLoading("loading ads...", null);
                yield return new WaitForSeconds(1.5f);
                NotiBoard.DestroyNoti();
                Singleton<AdMobManager>.Instance.ShowInterstitial();
            }
        }
        else if (!VideoPromoteManager.isRewarded)
        {
            _context.UpdateXu();
        }
        Config.LevelManager.XuLyLevelUp(
            () =>
            {
                _context.TaoBanChoiMoi();
            },
            () =>
            {
                Instantiate(Resources.Load("Particles/Levelup"));
            }
        );

        _buttonChoiLai.SetActive(true);
        GameManager.Instance.ReportAllProgress();
    }

    /// <summary>
    /// Only one emotion per seat at a time: a non-null sprite marks the slot as busy, and the
    /// coroutine clears it after 5 seconds.
    /// </summary>
    public void ShowEmotion(int index, Sprite myEmotionSprite)
    {
        if (_emotionImages[index].sprite == null)
        {
            StartCoroutine(ShowEmotionCoroutine(index, myEmotionSprite));
        }
    }

    IEnumerator ShowEmotionCoroutine(int index, Sprite myEmotionSprite)
    {
        _emotionImages[index].transform.SetAsLastSibling();

        _emotionImages[index].sprite = myEmotionSprite;
        _emotionImages[index].gameObject.SetActive(true);
        yield return new WaitForSeconds(5f);
        _emotionImages[index].sprite = null;
        _emotionImages[index].gameObject.SetActive(false);
    }

    public void PlayVoice(int index, AudioClip[] audio)
    {
        StartCoroutine(PlayVoiceCoroutine(index, audio));
    }

    /// <summary>
    /// Returns at once when the giong_noi switch is off. Otherwise it waits for the shared source
    /// to go quiet, then plays the clips back to back, waiting each clip's length.
    /// </summary>
    IEnumerator PlayVoiceCoroutine(int index, AudioClip[] audio)
    {
        if (!Switcher.Get("giong_noi"))
        {
            yield break;
        }
        yield return new WaitUntil(() => !_voiceSources.isPlaying);

        foreach (AudioClip item in audio)
        {
            _voiceSources.PlayOneShot(item);
            yield return new WaitForSeconds(item.length);
        }
    }

    public void OpenThemXu()
    {
        _popupThemXU.SetActive(true);
    }

    public void TatNutChoQua()
    {
        _buttonChoQua.SetActive(false);
    }

    /// <summary>
    /// Refreshes the counter text. At zero or below, it also hides the middle deck.
    /// </summary>
    private void RefreshSoBaiConLai()
    {
        _numberCardLeft.text = _soBaiConLai.ToString();
        if (_soBaiConLai <= 0)
            _boBaiMiddle.SetActive(false);
    }

    /// <summary>
    /// Dark-tints every card this seat has played, using the lists filled by DanhBai.
    /// </summary>
    void BoiDenBaiDaDanh(int indexP)
    {
        foreach (var b in _dsBaiDaDanh[indexP])
        {
            b.GetComponent<Image>().color = Const.BoiDenLaBai_Dam;
        }
    }

    /// <summary>
    /// Reverses SetupObjEnd's hiding of the deck and card back, and closes the add-coins popup.
    /// </summary>
    void SetupObjBegin()
    {
        _boBaiMiddle.SetActive(true);
        _tempMatBai.SetActive(true);
        _popupThemXU.SetActive(false);
    }

    /// <summary>
    /// Hides the deck, card back and chats, drops the selection and destroys rank effects, so
    /// KetThuc starts from a bare table.
    /// </summary>
    void SetupObjEnd()
    {
        _boBaiMiddle.SetActive(false);
        _tempMatBai.SetActive(false);
        _baiDaChon.Clear();
        XoaAllTextVaParticle();
        foreach (var chat in _chats)
        {
            chat.SetActive(false);
        }
    }

    /// <summary>
    /// Effects are destroyed before the list forgets them. The null check covers objects Unity has
    /// already destroyed.
    /// </summary>
    private void XoaAllTextVaParticle()
    {
        for (int i = 0; i < _listTextParticle.Count; i++)
        {
            if (_listTextParticle[i] != null)
                Destroy(_listTextParticle[i]);
        }
        _listTextParticle.Clear();
    }

    private void XoaAllTextMoney()
    {
        for (int i = 0; i < _listTextMoney.Count; i++)
        {
            if (_listTextMoney[i] != null)
                Destroy(_listTextMoney[i]);
        }
        _listTextMoney.Clear();
    }
}
