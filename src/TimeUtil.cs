/*
 * Returns the whole seconds from a fixed reference date to the current UTC time, dropping any
 * fraction.
 */
using UnityEngine;
using System;

public class TimeUtil : MonoBehaviour {
	private static DateTime zeroDate;
	private static DateTime now;
	private static TimeSpan nowTimeSpan;

	public static long GetCurrentTimeInSec(){
		zeroDate = new DateTime (2016, 1, 9);
		now = DateTime.UtcNow;
		nowTimeSpan = now - zeroDate;
		return (long) nowTimeSpan.TotalSeconds;
	}
}
