/*
 * Shows modal notice boards and short fading text toasts on named canvases. Each board variant
 * loads a prefab from Resources, parents it under CanvasNoti, fills its Text children by position
 * and wires its buttons by name. The single static notiBoard field holds the open board, so
 * opening any board first destroys the previous one. Each button handler calls DestroyNoti and
 * then runs the caller's action. Fade texts are kept in a separate static list and placed under
 * ContainFadeText on CanvasOverLay; each new toast makes the older ones play their fade-out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NgonNgu = BigTwo.NgonNgu;

public class NotiBoard : MonoBehaviour
{

    /// <summary>
    /// Toasts made by FadeText that may still be showing. Entries are pruned when the next toast is
    /// made, or through RemoveFadeText.
    /// </summary>
    private static List<GameObject> _fadeTextList = new List<GameObject>();
    /// <summary>
    /// The one open board, or null after DestroyNoti. Every Open method shares it, so only one
    /// board exists at a time.
    /// </summary>
    public static GameObject notiBoard;
    private static string thongBao = NgonNgu.NgonNguFactory.Instance.Notification;
    public static void OpenNoti(string text, string okText, string title, Action action = null)
    {
        if (notiBoard != null)
        {
            DestroyNoti();
        }
        notiBoard = Instantiate(Resources.Load<GameObject>("Prefab/Noti/BoardNoti"));
        notiBoard.transform.SetParent(GameObject.Find("CanvasNoti").transform, false);
        // GetComponentsInChildren returns Texts in hierarchy order, so the BoardNoti prefab must
        // have title, body and button label as its first three Texts. With fewer than three, this
        // throws IndexOutOfRangeException.
        Text[] txt = notiBoard.transform.GetComponentsInChildren<Text>();
        txt[0].text = title;
        txt[1].text = text;
        txt[2].text = okText;
        //add listener button ok
        foreach (Button button in notiBoard.transform.GetComponentsInChildren<Button>())
        {
            // Only a button named ButtonOk gets a handler; any other button in the prefab stays
            // unwired.
            if (button.name == "ButtonOk")
            {
                // The board is destroyed before the callback runs, so a board the callback opens stays.
                button.onClick.AddListener(() =>
                {
                    DestroyNoti();
                    if (action != null)
                        action.Invoke();
				});
            }
        }
    }

    /// <summary>
    /// Short form with an "Ok" button and the localized notification title.
    /// </summary>
    public static void OpenNoti(string text, Action action = null)
    {
        OpenNoti(text, "Ok", NgonNgu.NgonNguFactory.Instance.Notification, action);
    }

    public static void OpenNoti(string text, string title, Action action = null)
    {
        OpenNoti(text, "Ok", title, action);
    }

    public static void OpenNotiChoosen(string text, string okText = "Ok", string cancelText = "", string title = "", Action okAction = null, Action cancelAction = null)
    {
        if (notiBoard != null)
        {
            DestroyNoti();
        }
        notiBoard = Instantiate(Resources.Load<GameObject>("Prefab/Noti/BoardChoose"));
        notiBoard.transform.SetParent(GameObject.Find("CanvasNoti").transform, false);
        // BoardChoose must order its Texts as title, body, cancel label, ok label. An empty title
        // or cancel text falls back to the localized string.
        Text[] txt = notiBoard.transform.GetComponentsInChildren<Text>();
        txt[0].text = title != "" ? title : NgonNgu.NgonNguFactory.Instance.Notification;
        txt[1].text = text;
        txt[2].text = cancelText != "" ? cancelText : NgonNgu.NgonNguFactory.Instance.Cancel;
        txt[3].text = okText;
        //add listener button yes
        foreach (Button button in notiBoard.transform.GetComponentsInChildren<Button>())
        {
            if (button.name == "ButtonYes")
            {
                button.onClick.AddListener(() =>
                {
                    DestroyNoti();
                    if (okAction != null) okAction.Invoke();
				});
            }
            if (button.name == "ButtonNo")
            {
                button.onClick.AddListener(() =>
                {
                    DestroyNoti();
                    if (cancelAction != null) cancelAction.Invoke();
				});
            }
        }

    }


    /// <summary>
    /// Three-button variant on BoardChoose3. Its fifth Text is the later-button label, and an empty
    /// label, title or cancel text takes the localized default.
    /// </summary>
    public static void OpenNotiChoosen(string text, string okText = "Ok", string cancelText = "Không", string laterText = "", string title = "", Action okAction = null, Action cancelAction = null, Action laterAction = null)
    {
        if (notiBoard != null)
        {
            DestroyNoti();
        }
        notiBoard = Instantiate(Resources.Load<GameObject>("Prefab/Noti/BoardChoose3"));
        notiBoard.transform.SetParent(GameObject.Find("CanvasNoti").transform, false);
        Text[] txt = notiBoard.transform.GetComponentsInChildren<Text>();
        txt[0].text = title == "" ? NgonNgu.NgonNguFactory.Instance.Notification : title;
        txt[1].text = text;
        txt[2].text = cancelText == "" ? NgonNgu.NgonNguFactory.Instance.Cancel : cancelText;
        txt[3].text = okText;
        txt[4].text = laterText == "" ? NgonNgu.NgonNguFactory.Instance.Later : laterText;
        foreach (Button button in notiBoard.transform.GetComponentsInChildren<Button>())
        {
            if (button.name == "ButtonYes")
            {
                button.onClick.AddListener(() =>
                {
                    DestroyNoti();
                    if (okAction != null)
                        okAction.Invoke();
                   
				});
            }
            if (button.name == "ButtonNo")
            {
                button.onClick.AddListener(() =>
                {
                    DestroyNoti();
                    if (cancelAction != null)
                        cancelAction.Invoke();
                   
				});
            }
            if (button.name == "ButtonLater")
            {
                button.onClick.AddListener(() =>
                {
                    DestroyNoti();
                    if (laterAction != null)
                        laterAction.Invoke();
                  
				});
            }
        }
    }


    public static void OpenNotiChoosen(string text, Action okAction = null, Action cancelAction = null)
    {
        // Passes the localized notification text into the title slot, with "Ok" and the localized
        // cancel label on the buttons.
        OpenNotiChoosen(text, "Ok", NgonNgu.NgonNguFactory.Instance.Cancel, NgonNgu.NgonNguFactory.Instance.Notification, okAction, cancelAction);
    }

    public static void OpenNotiChoosen(string text, string title = "", Action okAction = null, Action cancelAction = null)
    {
        // An empty title falls back to the localized notification title here, before the called
        // overload checks it again.
        OpenNotiChoosen(text, "Ok", NgonNgu.NgonNguFactory.Instance.Cancel, title != "" ? title : NgonNgu.NgonNguFactory.Instance.Notification, okAction, cancelAction);
    }

    public static void OpenNotiChoosen(string text, string okText = "Ok", string cancelText = "Cancel", Action okAction = null, Action cancelAction = null)
    {
        OpenNotiChoosen(text, "Ok", NgonNgu.NgonNguFactory.Instance.Cancel, NgonNgu.NgonNguFactory.Instance.Notification, okAction, cancelAction);
    }

    public static void FadeText(string text)
    {
        // Each toast is a new instance that nothing here destroys. It leaves the list only through
        // RemoveFadeText or the prune loop below.
        GameObject notiObj = Instantiate(Resources.Load<GameObject>("Prefab/Text/FadeText"));
        notiObj.GetComponent<Text>().text = text;
        notiObj.transform.SetParent(GameObject.Find("CanvasOverLay").transform.Find("ContainFadeText"), false);
        // As last sibling it draws on top of older toasts in the container.
        notiObj.transform.SetAsLastSibling();
        // This loop runs before the new toast is added, so only older toasts get fadeOut. Example:
        // with list [A, destroyed B, C], A plays fadeOut, B is removed and i steps back, so C, now
        // at index 1, is still visited.
        for (int i = 0; i < _fadeTextList.Count; i++)
        {
            try
            {
                if (_fadeTextList[i] != null && _fadeTextList[i].activeSelf)
                {
                    _fadeTextList[i].GetComponent<Animator>().Play("fadeOut");
                }
                else
                {
                    _fadeTextList.Remove(_fadeTextList[i]);
                    i--;
                }
            }
            catch (Exception)
            {
                // An entry whose Animator lookup or Play throws, such as one with no Animator, is
                // dropped the same way.
                _fadeTextList.Remove(_fadeTextList[i]);
                i--;
            }
        }
        notiObj.SetActive(true);
        _fadeTextList.Add(notiObj);
    }
    public static void RemoveFadeText(GameObject g)
    {
        if (_fadeTextList.Contains(g))
        {
            _fadeTextList.Remove(g);
        }
    }

    public static void OpenLoading(string text, Action close = null)
    {
        if (notiBoard != null)
        {
            DestroyNoti();
        }
        // On the loading board, the first Text shows the message and the first Button found is the
        // close button.
        notiBoard = Instantiate(Resources.Load<GameObject>("Prefab/Noti/BoardLoading"));
        notiBoard.transform.SetParent(GameObject.Find("CanvasNoti").transform, false);
        Text[] txt = notiBoard.transform.GetComponentsInChildren<Text>();
        Button button = notiBoard.transform.GetComponentInChildren<Button>();
        txt[0].text = text;
        // The close button is shown only when a callback is given. Without one it is hidden, and
        // the panel stays until another board opens or DestroyNoti runs.
        if (close != null)
        {
            button.gameObject.SetActive(true);
            button.onClick.AddListener(() =>
            {
                // Hides the panel instead of destroying it; notiBoard still points at it, so the
                // next open or DestroyNoti removes it. Hidden before the callback, so a board the
                // callback opens stays.
                notiBoard.SetActive(false);
                close.Invoke();
            });
        }
        else
        {
            button.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Clearing the field lets the Open methods skip the destroy next time. Unity removes the
    /// object only at the end of the frame.
    /// </summary>
    public static void DestroyNoti()
    {
        Destroy(notiBoard);
        notiBoard = null;
    }

}
