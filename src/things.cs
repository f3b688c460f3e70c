using UnityEngine;

/// <summary>
/// Level loader: once the play screen is up (Mynumber 3), creates the level that thingsnumber asks
/// for, keeps its number in numbertonext for Next, Resume and the share text, and clears the request.
/// </summary>
public class things : MonoBehaviour {

	public static int thingsnumber;
	public static int numbertonext;

	void Update () {
		if (thingsnumber > 0 && ScenesManage.Mynumber == 3) {
			numbertonext = thingsnumber;
			thingsnumber = 0;
			Createthings._create.create ((Createthings.PrefabKind)(numbertonext - 1), new Vector3 (0f, 0f, 0f), Quaternion.identity);
		}
	}
}
