/*
 * Returns a uniformly random element from the list. The upper bound is exclusive, and an empty
 * list throws when the element is indexed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System;

public static class ListHelper
{
  public static T Random<T>(this IList<T> source)
  {
    return source.Random(0, source.Count);
  }

  public static T Random<T>(this IList<T> source, int from, int to)
  {
    int i = UnityEngine.Random.Range(from, to);
    return source[i];
  }
}
