/*
 * Splits a string on a separator that may be several characters long, using recursion. Each step
 * copies the pieces found so far into an array one slot longer. Pieces come back in order, and an
 * empty piece between two adjacent separators is kept.
 */
using System;
using System.Collections.Generic;

public class ClientTools {
	// Where OptimizeAStar delivers its paths; non-zero, so it differs from a type never set.
	public enum CallBack_Type { To_fight = 1 }
	
	public static string[] StringSplit(string strSource,string strSplit)
	{
		string[] attachArray = new string[1];
		//索引 
		int intIn = strSource.IndexOf(strSplit,0);
		if (intIn < 0)
		{
			attachArray[0] = strSource;
			return attachArray;
		}
		else
		{
			//返回数据数组 
			attachArray[0] = strSource.Substring(0,intIn);
			return StringSplit(strSource.Substring(intIn + strSplit.Length),strSplit,attachArray);
		}
	}
	/// <summary>
	/// Adds one piece per call. For "a,,b" split on ",", the calls yield "a", then "", then "b".
	/// </summary>
	private static string[] StringSplit(string strSource,string strSplit,string [] attachArray) 
	{ 
		string[] tempArray = new string[attachArray.Length+1];
		attachArray.CopyTo(tempArray,0);
		int intIn = strSource.IndexOf(strSplit,0);
		if (intIn < 0)
		{
			tempArray[attachArray.Length] = strSource;
			return tempArray;
		}
		else
		{
			tempArray[attachArray.Length] = strSource.Substring(0,intIn);
			return StringSplit(strSource.Substring(intIn + strSplit.Length),strSplit,tempArray);
		}
	}
}
