/*
 * Player data with a single change callback: chips, name and avatar index. ChangeHandler runs
 * after Ten or IdAvt is set and after ThemXu adds chips, but not from the constructor. Chips
 * change only through ThemXu, which adds an amount of either sign. ID is a plain holder whose
 * fields start at zero or empty.
 */
using System;
using UnityEngine;

public class ThongTinNguoiChoi
{
	private long _soXu;
	private string _ten="";
	private int _idAvt;

	public ThayDoiEventHandler ChangeHandler;
	public delegate void ThayDoiEventHandler(object sender, EventArgs e);

	public ThongTinNguoiChoi(long xu, string ten, int id)
	{
		_soXu = xu;
		_ten = ten;
		_idAvt = id;
	}

	public long SoXu
	{
		get { return _soXu;}
	}

	public string Ten
	{
		get { return _ten; }
		set { 
			_ten = value;
			if(ChangeHandler!=null)
				ChangeHandler(this,EventArgs.Empty);
		}
	}

	public int IdAvt
	{
		get { return _idAvt; }
		set{
			_idAvt = value;
			if(ChangeHandler!=null)
				ChangeHandler(this,EventArgs.Empty);
		}
	}

    public void ThemXu(long value)
    {
        _soXu += value;
		if(ChangeHandler!=null)
			ChangeHandler(this,EventArgs.Empty);
	}
}

public class ID{
	public int index;
	public string name;
	public long money;
	public ID() {
		index=0;
		money=0;
		name="";
	}
}
