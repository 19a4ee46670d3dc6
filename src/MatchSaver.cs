/*
 * Builds one match record as a JSON object and appends it to the history stored under
 * "savedMatchs" in PlayerPrefs. SetDanhSachBai, AddHitCard and SetMoneysChange add to the record
 * across calls, while the other setters each store a single field. Save must come after all
 * setters for a match: it appends the record to the parsed history, writes and flushes it, and
 * then starts a fresh record.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchSaver {
    /// <summary>
    /// The record under construction; every setter writes into it, and Save swaps it for a new
    /// object once it has been stored.
    /// </summary>
    JSONObject _match = new JSONObject();
    public MatchSaver() {
        _match = new JSONObject();
    }
    public void SetType(string s) {
        _match.SetField("type", s);
    }
    public void SetFirstPlayer(int index) {
        _match.SetField("firstPlayer", index);
    }
    public void SetBetValue(long b) {
        _match.SetField("bet", (float)b);
    }
    public void SetCurrentMoney(long[] moneys) {
        JSONObject jArray = new JSONObject();
        foreach (long l in moneys) {
            jArray.Add(l);
        }
        _match.SetField("money", jArray);
    }
    public void SetAiTypes(string[] aiTypes) {
        JSONObject jArray = new JSONObject();
        foreach (string l in aiTypes) {
            jArray.Add(l);
        }
        _match.SetField("aiTypes", jArray);
    }
    /// <summary>
    /// Each call appends one {p, list} entry to "phatBai", so repeating a player index adds a
    /// second entry instead of replacing the first; jArray is only used to create the field on the
    /// first call.
    /// </summary>
    public void SetDanhSachBai(int indexP, List<int> dsBai) {
        JSONObject jArray = new JSONObject();
        JSONObject tempList = new JSONObject();
        foreach (int b in dsBai) {
            tempList.Add(b);
        }
        JSONObject jo = new JSONObject();
        jo.SetField("p", indexP);
        jo.SetField("list", tempList);
        jArray.Add(jo);
        if (!_match.HasField("phatBai")) {
            _match.SetField("phatBai", jArray);
        }
        else {
            _match.GetField("phatBai").Add(jo);
        }
    }
    /// <summary>
    /// The first call stores the amounts, and later calls add moneys[i] into the i value of each
    /// stored element. moneys therefore needs at least as many entries as the first call stored, or
    /// the indexer throws.
    /// </summary>
    public void SetMoneysChange(long[] moneys) {
        if (!_match.HasField("moneyChange")) {
            JSONObject jArray = new JSONObject();
            foreach (long l in moneys) {
                jArray.Add(l);
            }
            _match.SetField("moneyChange", jArray);
        }
        else {
            List<JSONObject> t = _match.GetField("moneyChange").list;
            for (int i = 0; i < t.Count; i++) {
                t[i].i += moneys[i];
            }
        }
    }
    public void SetBxh(int[] bxh) {
        JSONObject jArray = new JSONObject();
        foreach (int b in bxh) {
            jArray.Add(b);
        }
        _match.SetField("bxh", jArray);
    }
    public void AddHitCard(HitCard h, int roundIndex) {
        JSONObject jArray = new JSONObject();
        foreach (int b in h.ListCard) {
            jArray.Add(b);
        }
        JSONObject jo = new JSONObject();
        jo.SetField("p", h.PlayerHit);
        jo.SetField("list", jArray);
        jo.SetField("round", roundIndex);
        // The "historyHit" field is created on the first hit, so every later call only appends one
        // entry holding the player, cards and round.
        if (_match.GetField("historyHit") == null) {
            _match.AddField("historyHit", new JSONObject());
        }
        _match.GetField("historyHit").Add(jo);
    }
    public void Save() {
        // An empty record leaves the stored history untouched.
        if (_match.IsNull) {
            return;
        }
        JSONObject history = new JSONObject(PlayerPrefs.GetString("savedMatchs"), -2, false, false);
        history.Add(_match);
        PlayerPrefs.SetString("savedMatchs", history.ToString());
        PlayerPrefs.Save();
        Debug.Log("savedMatchs" + history.ToString());
        _match = new JSONObject();
    }
}
