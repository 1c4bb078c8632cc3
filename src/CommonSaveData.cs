/*
 * Per-entry save state holding one score for each of five creatures, plus completed, locked and
 * viewed flags; new entries start locked and unviewed.
 */
using UnityEngine;

public class CommonSaveData : System.Object 
{
	// backing members
	protected int _scoreDino = 0;
	protected int _scoreNaga = 0;
	protected int _scoreFly = 0;
	protected int _scoreBear = 0;
	protected int _scoreHydra = 0;
	protected bool _completed = false;
	protected bool _locked = true;
	protected bool _viewed = false;

	// accessors
	public int scoreDino
	{
		get { return _scoreDino; } 
		set { _scoreDino = value; }
	}
	public int scoreNaga
	{
		get { return _scoreNaga; } 
		set { _scoreNaga = value; }
	}
	public int scoreFly
	{
		get { return _scoreFly; } 
		set { _scoreFly = value; }
	}
	public int scoreBear
	{
		get { return _scoreBear; } 
		set { _scoreBear = value; }
	}
	public int scoreHydra
	{
		get { return _scoreHydra; } 
		set { _scoreHydra = value; }
	}
	public bool completed
	{
		get { return _completed; } 
		set { _completed = value; }
	}
	public bool locked
	{
		get { return _locked; } 
		set { _locked = value; }
	}
	public bool viewed
	{
		get { return _viewed; } 
		set { _viewed = value; }
	}
	public int highScore
	{
		get 
		{ 
		    // Starts at 0, so if every score is negative the result is 0.
		    int res = 0;
		    // Keeps the largest score, and a tie gives the same value whichever field wins.
		    // Example: 120, 300, 0, 300 and 50 give 300.
		    if (_scoreDino >= res) {res = _scoreDino;}
		    if (_scoreNaga >= res) {res = _scoreNaga;}
		    if (_scoreFly >= res) {res = _scoreFly;}
		    if (_scoreBear >= res) {res = _scoreBear;}
		    if (_scoreHydra >= res) {res = _scoreHydra;}
			return res;
		}
	}
}
