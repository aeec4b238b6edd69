using System;

public static class ArrayHelper
{
	public static void AddArrayElement<T>(ref T[] array, T element)
	{
		Array.Resize(ref array, array.Length + 1);
		array[array.Length - 1] = element;
	}

	/// <summary>
	/// Removes the element at index; the elements after it move down by one.
	/// </summary>
	public static void DeleteArrayElement<T>(ref T[] array, int index)
	{
		T[] newArray = new T[array.Length - 1];
		Array.Copy(array, 0, newArray, 0, index);
		Array.Copy(array, index + 1, newArray, index, array.Length - index - 1);
		array = newArray;
	}
}
