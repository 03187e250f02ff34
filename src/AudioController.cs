/*
 * Declares shared audio types: modes for picking the sub-items of an audio item, whether a
 * sub-item is a clip or another item, a one-argument delegate and two small interfaces.
 */
using System;
using System.Resources;
using System.Xml.Serialization;
using UnityEngine;

public enum AudioPickSubItemMode
{
	Disabled = 0,

	Random = 1,

	RandomNotSameTwice = 2,

	Sequence = 3,

	SequenceWithRandomStart = 4,

	AllSimultaneously = 5,

	TwoSimultaneously = 6,

	StartLoopSequenceWithFirst = 7,

	RandomNotSameTwiceOddsEvens = 8
}

public enum AudioSubItemType
{
	Clip = 0,
	Item = 1
}

public interface IRegisteredComponent
{
	System.Type GetRegisteredComponentBaseClassType();
}

public delegate void Del(System.Object o);

internal interface ISingletonMonoBehaviour
{
	bool isSingletonObject { get; }
}
