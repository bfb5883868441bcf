/*
 * Provides one shared System.Random, created on first use, and a Shuffle extension that uses it to
 * reorder any indexed list in place.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public static class globalRandom
{
	private static System.Random r;
	public static System.Random random
	{
		get { return r ?? ( r = new System.Random() ); }
	}
}

internal static class MyExtensions
{
    public static void Shuffle<T>(this IList<T> list)  
    {  
        int n = list.Count;  
        while (n > 1) 
        {  
            n--;  
            // k ranges over 0..n inclusive, so the item in slot n may stay where it is.
            int k = globalRandom.random.Next(n + 1);  
            T value = list[k];  
            list[k] = list[n];  
            list[n] = value;  
        }  
    }
}
