using UnityEngine;

namespace SelteMex
{
	/// <summary>
	/// DataPrefs class implementation
	/// </summary>
	public class DataPrefs
	{
	}
}
