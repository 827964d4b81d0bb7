/*
 * Declares serializable enums for car level grades and AI types.
 */
using System;
using UnityEngine;

/// <summary>
/// 汽车等级
/// </summary>
[Serializable]
public enum CarLevel{

	A,
	B,
	S,

}
[Serializable]
public enum AIType
{
	Vertical,
	Chanage,
}
