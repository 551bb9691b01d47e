/*
 * Objects holds the short string codes for tile and object types. Player compares these by value
 * against levelData.getObject results. TutorialMarker bundles a player flag, a button type and an
 * object location list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Objects
{
    /// <summary>
    /// The fields are static but not readonly, so reassigning one changes that code for every
    /// comparison.
    /// </summary>
    public static string PLAYER = "pl";
    public static string HOME = "hm";
    public static string FROZEN_PLAYER = "fp";
    public static string GRASS = "gr";
    public static string BOX = "bx";
    public static string SPRING = "sp";
    public static string TRAMPOLINE = "tr";
    public static string PILLOW = "pi";
    public static string FREEZER = "fr";
    public static string ARROW_NORTH = "an";
    public static string ARROW_EAST = "ae";
    public static string ARROW_SOUTH = "as";
    public static string ARROW_WEST = "aw";
    public static string GATE1 = "g1";
    public static string GATE2 = "g2";
    public static string GATE3 = "g3";
    public static string GATE_UP1 = "u1";
    public static string GATE_UP2 = "u2";
    public static string GATE_UP3 = "u3";
    public static string BUTTON1 = "b1";
    public static string BUTTON2 = "b2";
    public static string BUTTON3 = "b3";
    public static string ERASER = "eraser";
}


public class TutorialMarker {
	public bool player;
	public string btnType;
	public List<int> objectLocation;

	/// <summary>
	/// Every parameter is optional: an omitted btnType is empty and an omitted objectLocation stays
	/// null.
	/// </summary>
	public TutorialMarker(bool _player = false, string _btnType = "", List<int> _objectLocation = null) {
		player = _player;
		btnType = _btnType;
		objectLocation = _objectLocation;
	}
}
