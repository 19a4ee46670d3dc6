/*
 * Holds chip reward amounts: a fixed first amount, dealer and video rewards chosen by the player's
 * current level, a random bonus based on the video reward, and card rewards keyed by card value or
 * by product id. The level comes from LevelManager.MoneyToLevel on the stored "chipPlayer"
 * balance, which is read again on every property access.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Config
{
	internal class Parameters
	{


        /// <summary>
        /// There are ten entries for eleven levels, so GetSalaryDealer clamps level 10 to the last
        /// entry. The same holds for _Video_Salary.
        /// </summary>
        private ObscuredLong[] dealerSalary = new ObscuredLong[] { 900, 1500, 4500, 9000, 15000, 30000, 90000, 240000, 600000, 900000 };
        private ObscuredLong _giftXu = 200;
        private ObscuredLong firstSalary = 1000;

        private ObscuredLong[] _Video_Salary = new ObscuredLong[] { 1800, 3000, 9000, 18000, 30000, 60000, 180000, 480000, 1200000, 1800000 };

        private Dictionary<ObscuredLong, ObscuredLong> cardSalary = new Dictionary<ObscuredLong, ObscuredLong>()
        {
            {10000,30000},
            {20000,100000},
            {50000,500000},
            {100000,1500000},
            {200000,4500000},
            {500000, 20000000}
        };

        private Dictionary<string, ObscuredLong> _idIAP2Value = new Dictionary<string, ObscuredLong>() 
        {
              {"10k", 10000},
              {"20k", 20000},
              {"50k", 50000},
              {"100k", 100000},
              {"200k", 200000},
              {"500k", 500000},
        };

        public Parameters()
        {  
        }

        public ObscuredLong DealerSalary { get { return GetSalaryDealer() ; } }
        public ObscuredLong FirstSalary { get { return firstSalary; } }

        public ObscuredLong VideoSalary { get { return GetSalaryVideo() ; } }

        /// <summary>
        /// Draws between two and four times the current video reward; for example, 3000 at level 1
        /// gives 6000 to 12000.
        /// </summary>
        public ObscuredLong ThuongTetSalary { get { return (ObscuredLong)Random.Range(GetSalaryVideo() * 2, GetSalaryVideo() * 4); } }

        public ObscuredLong GetCardSalary(string id)
        {
            // An id missing from _idIAP2Value throws KeyNotFoundException. A known id such as
            // "50k" maps to 50000 and then to 500000.
            return cardSalary[_idIAP2Value[id]];
        }

        public ObscuredLong GetCardSalary(ObscuredLong cardValue)
        {
            if (cardSalary.ContainsKey(cardValue))
            {
                return cardSalary[cardValue];
            }
            else return cardValue * 10;
        }


        private ObscuredLong GetSalaryVideo()
        {
            int indexLevel = LevelManager.MoneyToLevel(ZPlayerPrefs.GetLong("chipPlayer"));
            if (indexLevel >= _Video_Salary.Length) 
                indexLevel = _Video_Salary.Length - 1;

            return _Video_Salary[indexLevel];
        }

        private ObscuredLong GetSalaryDealer()
        {
            int indexLevel = LevelManager.MoneyToLevel(ZPlayerPrefs.GetLong("chipPlayer"));
            if (indexLevel >= dealerSalary.Length)
                indexLevel = dealerSalary.Length - 1;

            return dealerSalary[indexLevel];
        }
    }
}
