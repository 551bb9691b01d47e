/*
 * Holds a placed level object's scene GameObject, its aisle/row/col grid cell, type code and state
 * fields.
 */
using UnityEngine;
using System;

public class Object {
	public GameObject gameObj;

	public int aisle, row, col;
	public string type, state = String.Empty;

	public float targetY, delay;

	public Object(GameObject _gameObj, int _aisle, int _row, int _col, string _type) {
		gameObj = _gameObj;

		aisle = _aisle;
		row = _row;
		col = _col;

		type = _type;
	}
}
