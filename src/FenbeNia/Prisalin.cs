/*
 * Static helpers shared across the game: weighted and shuffled random index picks drawn from one
 * shared System.Random, packing bit flags into ints and unpacking them to bool arrays, reflection
 * dumps of property names and values, restarting NGUI tweens and Unity animations, and small index
 * and paging utilities. The random generator is the only state the methods share, so they may be
 * called in any order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace FenbeNia
{
	/// <summary>
	/// 유틸을 담당합니다.
	/// </summary>
	static public class Prisalin
	{
		static System.Random rnd = new System.Random();

		/// <summary>
		/// 등장 확률이 있는 인덱스를 배열로 넣으면,
		/// randomValue와 대조하여 인덱스를 돌려준다.
		/// </summary>
		/// <param name="weights"></param>
		/// <param name="maxValue"></param>
		/// <returns></returns>
		static public int GetRndChcIdx(int[] weights, int maxValue)
		{
			// Walks the running sum of weights until the draw falls below it. Example: weights
			// {2,3,5}, maxValue 10, draw 4: the thresholds are 2 and then 5, so index 1 is
			// returned. If maxValue exceeds the sum of the weights, draws at or past that sum
			// return -1.
			int randomValue = rnd.Next(maxValue);
			int i = 0;
			int threshold = 0;

			for (; i < weights.Length; i++)
			{
				threshold += weights[i];
				if (randomValue < threshold)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// 랜덤하게 배치된 인덱스 배열을 돌려줍니다.
		/// </summary>
		/// <param name="length"></param>
		/// <returns></returns>
		static public int[] GetRndOrderIdx(int length)
		{
			// Fills by rejection: it keeps drawing from 0 to length-1 and keeps only values not
			// yet present, so the result is a permutation. Slots start at -1 so that Contains
			// never matches an unfilled slot as if it held 0.
			int[] rand = new int[length];

			for (int i = 0; i < rand.Length; i++)    // init
				rand[i] = -1;

			int cnt = 0;

			do
			{
				int rnd_result = rnd.Next(length);

				if (!rand.Contains(rnd_result))
				{
					rand[cnt++] = rnd_result;
				}
			} while (cnt != length);

			return rand;
		}

		/// <summary>
		/// bitwise가 된 int를 bool 배열로 돌려줍니다.
		/// </summary>
		/// <param name="bitArray"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		static public bool[] GetBitArray(int bitArray, int length)
		{
			// Bit i of bitArray goes to arr[i], and n doubles each step to serve as the mask.
			// Example: bitArray 5 with length 3 gives {true, false, true}.
			bool[] arr = new bool[length];

			arr[0] = (bitArray & 1) == 1 ? true : false;

			for (int i = 1, n = 2; i < length; i++, n *= 2)
			{
				arr[i] = (bitArray & n) == n ? true : false;
			}

			return arr;
		}

		/// <summary>
		/// 1을 넘겨받으면 bitwise할 int를 돌려줍니다.
		/// </summary>
		/// <param name="bitArray"></param>
		/// <param name="idx"></param>
		/// <returns></returns>
		static public int SetBitArray(int bitArray, int idx)
		{
			if (idx == 0)
			{
				return bitArray | 1;
			}

			// The empty loop doubles mask idx-1 times, which gives 1 << idx for idx of 1 or more.
			// Example: idx 3 takes mask from 2 to 4 to 8, so 0 becomes 8.
			int mask = 2;
			int bit = 1;

			for (; bit < idx; bit++, mask *= 2) ;

			return bitArray | mask;
		}

		static public int StringRemoveStartToInt(string source, string word)
		{
			// Drops the first word.Length characters without checking that source starts with
			// word, then parses the rest, and int.Parse throws on non-numeric text. Example:
			// ("Item12", "Item") gives 12.
			return int.Parse(source.Remove(0, word.Length));
		}

		static public void SetValue<T>(T[] ar, T value)
		{
			for (int i = 0; i < ar.Length; i++)
			{
				ar[i] = value;
			}
		}

		/// <summary>
		/// static 오브젝트에서 프로퍼티의 정보를 돌려줍니다.	
		/// key : 프로퍼티의 이름.
		/// value : 프로퍼티의 값.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		static public object[,] GetPropertyInfo<T>()
		{
			// FlattenHierarchy also brings in public static properties of base classes. Each row
			// holds a property's name in column 0 and its value in column 1.
			PropertyInfo[] pi = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);

			object[,] propertyInfo = new object[pi.Length, 2];

			for (int i = 0; i < pi.Length; i++)
			{
				propertyInfo[i, 0] = pi[i].Name;
				propertyInfo[i, 1] = pi[i].GetValue(null, null);
			}

			return propertyInfo;
		}

		/// <summary>
		/// 특정 object에서 프로퍼티의 정보를 돌려줍니다.
		/// key : 프로퍼티의 이름.
		/// value : 프로퍼티의 값.
		/// </summary>
		static public object[,] GetPropertyInfo<T>(T graph)
		{
			// Same layout as the static overload, read from graph. typeof(T) is the compile-time
			// type, so properties that exist only on a derived runtime type are left out.
			PropertyInfo[] pi = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);

			object[,] propertyInfo = new object[pi.Length, 2];

			for (int i = 0; i < pi.Length; i++)
			{
				propertyInfo[i, 0] = pi[i].Name;
				propertyInfo[i, 1] = pi[i].GetValue(graph, null);
			}

			return propertyInfo;
		}

		/// <summary>
		/// 현재 DebugMode 상태를 체크합니다.
		/// </summary>
		/// <returns></returns>
		static public bool IsDebugBuild(bool noLog = true)
		{
			// Returns false at once in non-development builds, and logs the warning only when
			// noLog is false.
			if (Debug.isDebugBuild == false)
			{
				return false;
			}

			if (noLog == false)
				Debug.LogError("[ PrinoTo F/W Log ] Warning! development build is enabled.");

			return true;
		}

		static public void TweenResetStart(GameObject go, bool reverse = false, float duration = -1, float delay = -1)
		{
			// Activates the object, then resets and plays it once. Duration and delay are applied
			// only when they are not -1, and the second reset and play restart the tween with
			// those values. With reverse false the tween plays forward.
			go.SetActive(true);

			UITweener ut = go.GetComponent<UITweener>();

			ut.ResetToBeginning();
			ut.Play(!reverse);

			if (duration != -1)
			{
				ut.duration = duration;
			}

			if (delay != -1)
			{
				ut.delay = delay;
			}

			ut.ResetToBeginning();
			ut.Play(!reverse);
		}

		static public void TweenResetStart<T>(GameObject go, bool reverse = false, float duration = -1, float delay = -1) where T : UITweener
		{
			// Same steps as the non-generic overload, but takes the tweener of type T, so an
			// object carrying several tweeners can be aimed at one of them.
			go.SetActive(true);

			T ut = go.GetComponent<T>();

			ut.ResetToBeginning();
			ut.Play(!reverse);

			if (duration != -1)
			{
				ut.duration = duration;
			}

			if (delay != -1)
			{
				ut.delay = delay;
			}

			ut.ResetToBeginning();
			ut.Play(!reverse);
		}

		static public void AnimationPlay(GameObject go, string aniName, bool reverse = false)
		{
			if (reverse == true)
			{
				// Reverse starts at the end (normalizedTime 1) and runs at speed -1. Forward sets
				// speed 1 and leaves the current time as it is.
				go.GetComponent<Animation>()[aniName].normalizedTime = 1.0f;
				go.GetComponent<Animation>()[aniName].speed = -1.0f;
			}
			else
			{
				go.GetComponent<Animation>()[aniName].speed = 1.0f;
			}

			go.GetComponent<Animation>().Play();
		}

		static public void AnimationReset(GameObject go)
		{
			// Rewind, Play, Sample and Stop, in this order, apply the first frame's pose to the
			// object and leave the animation stopped.
			go.GetComponent<Animation>().Rewind();
			go.GetComponent<Animation>().Play();
			go.GetComponent<Animation>().Sample();
			go.GetComponent<Animation>().Stop();
		}

		static public void InitTableStringProperty<T>(T table)
		{
			// Sets every public string property of table to "0"; properties of other types are
			// left untouched.
			PropertyInfo[] pi = typeof(T).GetProperties();

			foreach (PropertyInfo p in pi)
			{
				if(p.PropertyType == typeof(string))
				{
					p.SetValue(table, "0", null);
				}
			}
		}

		static public void SetPage(GameObject go, int pageNum)
		{
			// Springs the panel to x = -720 * pageNum, one 720-unit page per step, with strength
			// 10. Example: page 2 moves to -1440.
			SpringPanel.Begin(go, new Vector3(-720 * pageNum, 0), 10);
		}

		static public int GetCircularIdx(int sourceIdx, bool left, int maxIdx)
		{
			// Wraps within 0 to maxIdx inclusive: moving left from 0 gives maxIdx, and moving
			// right from maxIdx gives 0. Example: with maxIdx 4, moving right from 4 gives 0.
			if (left)
			{
				sourceIdx--;

				sourceIdx = (sourceIdx < 0) ? maxIdx : sourceIdx;
			}
			else
			{
				sourceIdx++;

				sourceIdx = (sourceIdx > maxIdx) ? 0 : sourceIdx;
			}

			return sourceIdx;
		}
	}
}
