/*
 * Holds an integer x/y pair, serializable so Unity can save it.
 */
using UnityEngine;

[System.Serializable]
public struct IVector2
{
	public int x;
	public int y;


	public IVector2(int _x, int _y)
	{
		this.x = _x;
		this.y = _y;
	}
}
