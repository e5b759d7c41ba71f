/*
 * A List<T> that can be pre-filled with fresh T instances, exports an array snapshot and converts
 * to false when null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ClassList<T>: List<T> where T : new()
{
	private T[] mArray;

	public ClassList()
	{
	}

	public ClassList(int n,bool alloc = true)
	{
		Debug.AssertMsg (n >= 0 && n < 10000, string.Format ("ClassList<T>[{0}]\n", n));

		if (alloc == false) {

			// Only reserves room; Count stays 0.
			Capacity = n;

		} else {

			try{

				for(int i = 0; i < n; i++){
					Add(new T());
				}

			}catch(StackOverflowException e){
				Debug.AssertMsg(false,string.Format("{0}",e));
			}
		}
	}

	public T[] GetArray()
	{
		mArray = ToArray();
		return mArray;
	}
	
	static public implicit operator bool(ClassList<T> x)
	{
		return !(x == null);
	}
}
