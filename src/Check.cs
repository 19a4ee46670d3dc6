/*
 * Classifies a selection of card codes, where code / 4 is the rank, into a hand kind returned as
 * an int: singles, pairs, triples, quads, rank runs and runs of pairs. Cards must come in
 * ascending order, because runs compare neighbouring cards.
 */
using UnityEngine;

public class Check
{
	public int checkValid(System.Collections.ArrayList temp, int length)
	{
		int[] card = new int[13];
		if (length == 1) {
			return 1;
		}
		// Up to 13 cards fit, and only the first length entries are read.
		for (int i = 0; i < length; i++) {
			card [i] = (int)temp [i];
		}
		if (length == 2) {
			if (card [0] / 4 == card [1] / 4) {
				return (int)KieuBai.THU;
			} else {
				return (int)KieuBai.KHONGHOP;
			}
		}
		if (length == 3) {
			if (card [0] / 4 == card [1] / 4 && card [1] / 4 == card [2] / 4) {
				return (int)KieuBai.BA;
			}
		}
		if (length == 4) {
			if (card [0] / 4 == card [1] / 4 && card [1] / 4 == card [2] / 4 && card [2] / 4 == card [3] / 4) {
				return (int)KieuBai.TU;
			}
		}

		for (int i = 0; i < length; i++) {
			// Codes 48 to 51, which have rank 12, may not appear in any run.
			if (card [i] > 47) {
				return (int)KieuBai.KHONGHOP;
			}
		}
		bool flag = true;
		for (int i = 1; i < length; i++) {
			if (card[i]/4-card[i-1]/4 != 1) {
				flag = false;
				break;
			}
		}
		if (flag) {
			// A run of consecutive ranks: codes 0, 4, 8 give ranks 0, 1, 2 and return 3 + 2 = 5.
			return length + 2;
		}
		if (length >= 6 && length % 2 == 0) {			
			bool checkDoi = true;
			if (card [0] / 4 != card [1] / 4) {
					checkDoi = false;
			} else {	
				for (int i = 2; i < length; i++) {			
					if (i % 2 == 0) {
						// Each pair must match internally and start one rank above the previous
						// pair's second card.
						if (card [i] / 4 != card [i + 1] / 4 || card[i]/4-card[i-1]/4 != 1) {			
								checkDoi = false;
							break;
						}					
					}				
				}	
		
			}
			if (checkDoi) {
				// Codes 0, 1, 4, 5, 8, 9 form three consecutive pairs and return 6 / 2 + 12 = 15.
				return length/2+12;
			}
		}
		return (int)KieuBai.KHONGHOP;
	}
}
