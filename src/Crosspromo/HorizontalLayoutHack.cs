/*
 * Moves the first two app panels from the common table into the side table.
 */
using UnityEngine;

namespace Crosspromo {
	public class HorizontalLayoutHack : MonoBehaviour {
		public GameObject CommonAppsTable;
		public GameObject SideAppsTable;

		public void MoveTwoAppsToSideTable (){
			if (CommonAppsTable.transform.childCount >= 2){
				// After the first move, the next child shifts to index 0, so the same call moves
				// the second one.
				CommonAppsTable.transform.GetChild(0).SetParent(SideAppsTable.transform);
				CommonAppsTable.transform.GetChild(0).SetParent(SideAppsTable.transform);
			}
		}

	}
}
