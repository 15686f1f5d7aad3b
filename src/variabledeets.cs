/*
 * Fixed ten-slot arrays of names, ints and bools. Each has a static twin shared by every instance,
 * and the static count starts at zero.
 */
using UnityEngine;

public class variabledeets : MonoBehaviour {

	public int ivariablecount;
	public static int istaticvariablecount=0;
	public string[] svariablenamess= new string[10];
	public static string[] sstaticvariablenamess= new string[10];
	public int[] ivariablevals= new int[10];
	public static int[] istaticvariablevals= new int[10];
	public bool[] bvariablebools = new bool[10];
	public static bool[] bstaticvariablebools=new bool[10];
	public int[] isequences=new int[10];
}
