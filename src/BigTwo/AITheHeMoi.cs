/*
 * Base card-playing AI for one seat. It keeps the seat's remaining hand, removes cards that leave
 * it, records combinations played, and chooses a combination either to lead or to answer the last
 * play. Each choice scans a copy of the hand into candidate combinations with QuetBai.Scan and
 * filters them with GameRules.SoSanh. SuyNghiDanh is the entry point for answering, and subclasses
 * change the choice by overriding the virtual methods.
 */
using System.Collections.Generic;
using UnityEngine;
using CaldeLix;
namespace BigTwo
{
    public class AITheHeMoi
    {
        /// <summary>
        /// Holds the very list passed in, not a copy, so RefreshDanhSachBai also changes the
        /// caller's list.
        /// </summary>
        protected List<int> _danhSachBaiHienTai = new List<int>();
        protected float _thoiGianChoToiDa;

        protected Enviroment _context;
        protected int _index;

        protected List<HitCard> _danhSachBaiDaDanh = new List<HitCard>();

        public AITheHeMoi(int indexPlayer, float thoiGianMax, Enviroment context, List<int> dsHienTai)
        {
            _thoiGianChoToiDa = thoiGianMax;
            _context = context;
            _danhSachBaiHienTai = dsHienTai;
            _index = indexPlayer;

        }

        /// <summary>
        /// Resets for a new deal: takes the new hand list and clears the combinations recorded so
        /// far.
        /// </summary>
        public virtual void TaoVanBaiMoi(List<int> dsHienTai)
        {
            _danhSachBaiHienTai = dsHienTai;
            _danhSachBaiDaDanh = new List<HitCard>();
        }

        public void RefreshDanhSachBai(List<int> dsBiLoai)
        {
            foreach (int bai in dsBiLoai)
            {
                _danhSachBaiHienTai.Remove(bai);
            }
        }

        public virtual void PlayerDanhBai(HitCard h)
        {
            _danhSachBaiDaDanh.Add(h);
        }

        /// <summary>
        /// Starts from the first combination and walks back from the last to index 1, keeping the
        /// one whose first card is lowest, with ties going to the lower index. For example, first
        /// cards 5, 3, 3 end on index 1. The scan result must hold at least one combination, since
        /// index 0 is read first.
        /// </summary>
        public virtual HitCard DanhLaBaiNhoNhat()
        {
            List<HitCard> tatCaDanhSach = QuetBai.Scan(new List<int>(_danhSachBaiHienTai));
            HitCard baiNhoNhatHienTai = tatCaDanhSach[0];
            int chiSoToEnNhat = tatCaDanhSach[0].ListCard[0];
            for (int i = tatCaDanhSach.Count - 1; i > 0; i--)
            {
                if (tatCaDanhSach[i].ListCard[0] <= chiSoToEnNhat)
                {
                    baiNhoNhatHienTai = tatCaDanhSach[i];
                    chiSoToEnNhat = tatCaDanhSach[i].ListCard[0];
                }
            }
            return baiNhoNhatHienTai;
        }

        /// <summary>
        /// Makes the same pick as DanhLaBaiNhoNhat.
        /// </summary>
        public virtual HitCard DanhLaBaiDauTien()
        {
            List<HitCard> tatCaDanhSach = QuetBai.Scan(new List<int>(_danhSachBaiHienTai));
            HitCard baiNhoNhatHienTai = tatCaDanhSach[0];
            int chiSoToEnNhat = tatCaDanhSach[0].ListCard[0];
            for (int i = tatCaDanhSach.Count - 1; i > 0; i--)
            {
                if (tatCaDanhSach[i].ListCard[0] <= chiSoToEnNhat)
                {
                    baiNhoNhatHienTai = tatCaDanhSach[i];
                    chiSoToEnNhat = tatCaDanhSach[i].ListCard[0];
                }
            }
            return baiNhoNhatHienTai;
        }

        /// <summary>
        /// Tries candidates from last to first and returns the first that SoSanh accepts against
        /// lastCard, or null when none does.
        /// </summary>
        public virtual HitCard ChonBaiDanh(HitCard lastCard)
        {
            List<HitCard> tatCaDanhSach = QuetBai.Scan(new List<int>(_danhSachBaiHienTai));
            if (tatCaDanhSach != null)
                for (int i = tatCaDanhSach.Count - 1; i >= 0; i--)
                { 
                    if (GameRules.SoSanh(tatCaDanhSach[i], lastCard))
                        return tatCaDanhSach[i];

                }
            return null;
        }
        /// <summary>
        /// Calls the virtual ChonBaiDanh, so a subclass's choice is used, then checks it again
        /// against lastCard and returns null when it does not pass.
        /// </summary>
        public HitCard SuyNghiDanh(HitCard lastCard)
        {
            
            HitCard baiAnh = ChonBaiDanh(lastCard);
            if (baiAnh != null && GameRules.SoSanh(baiAnh, lastCard))
                return baiAnh;
            else
                baiAnh = null;
            return null;
        }
    }
}
