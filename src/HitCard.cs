/*
 * Records a list of int card values together with a type, a player index and a round index, and
 * caches the largest value as MaxCard. The constructors copy the given list, so later changes to
 * the caller's list do not reach it, while ListCard hands out a second internal copy that callers
 * can edit.
 */
using System.Collections.Generic;
using UnityEngine;

public class HitCard
{
    private int _type = -1;


    /// <summary>
    /// -1 marks unset; MaxCard stays -1 for a null or empty list.
    /// </summary>
    private int _MaxCard = -1;
    private int _playerHit = -1;
    private int _roundIndex = -1;
    /// <summary>
    /// _listCard keeps the copy taken at construction; _tempListCard is the one returned by
    /// ListCard.
    /// </summary>
    private List<int> _listCard = new List<int>();
    private List<int> _tempListCard = new List<int>();

    public HitCard(int t, int p, int indexRound, List<int> list)
    {
        _type = t;
        _playerHit = p;
        _roundIndex = indexRound;
        _listCard.Clear();
        _tempListCard.Clear();

        if (list == null)
            return;

        for (int i = 0; i < list.Count; i++)
        {
            _listCard.Add(list[i]);

            // Example: [3, 7, 5] gives MaxCard 7.
            if (_MaxCard < list[i])
                _MaxCard = list[i];
        }
        _tempListCard = new List<int>(_listCard);
    }

    /// <summary>
    /// Leaves RoundIndex at -1 until SetRoundIndex is called.
    /// </summary>
    public HitCard(int t, int p, List<int> list)
    {
        _type = t;
        _playerHit = p;
        _listCard.Clear();
        _tempListCard.Clear();

        if (list == null)
            return;

        for (int i = 0; i < list.Count; i++)
        {
            _listCard.Add(list[i]);

            if (_MaxCard < list[i])
                _MaxCard = list[i];
        }
        _tempListCard = new List<int>(_listCard);
    }

    /// <summary>
    /// Takes max as given instead of scanning the list; with a null list, max is ignored and
    /// MaxCard stays -1.
    /// </summary>
    public HitCard(int t, int p, List<int> list, int max)
    {
        _type = t;
        _playerHit = p;
        _listCard.Clear();
        _tempListCard.Clear();

        if (list == null)
            return;

        for (int i = 0; i < list.Count; i++)
        {
            _listCard.Add(list[i]);

        }

        _MaxCard = max;
        _tempListCard = new List<int>(_listCard);
    }

    public int Type
    {
        get { return _type; }
    }
    public int MaxCard
    {
        get { return _MaxCard; }
    }
    public int PlayerHit
    {
        get { return _playerHit; }
    }

    public int RoundIndex
    {
        get { return _roundIndex; }
    }
    /// <summary>
    /// Returns the working list itself, not a copy, so edits made through it persist in this
    /// object.
    /// </summary>
    public List<int> ListCard
    {
        get { return _tempListCard; }
    }

    public void SetPlayerHit(int p)
    {
        _playerHit = p;
    }
    public void SetRoundIndex(int i)
    {
        _roundIndex = i;
    }
}
