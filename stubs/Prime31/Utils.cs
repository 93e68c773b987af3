// Stand-in for Prime31.Utils: logObject writes an object (a list item by item) to the log.
using System.Collections;
using UnityEngine;

namespace Prime31
{
	public class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable list = obj as IEnumerable;
			if (list == null || obj is string)
			{
				Debug.Log(obj == null ? "null" : obj.ToString());
				return;
			}
			int count = 0;
			foreach (object item in list)
			{
				Debug.Log("[" + count + "] " + item);
				count++;
			}
			Debug.Log(count + " item(s)");
		}
	}
}
