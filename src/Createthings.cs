/*
 * Spawns level objects by kind. Awake stores this instance in the static _create so other code can
 * call create without a reference. Each create call loads all twenty prefabs from Resources, then
 * instantiates only the one matching the requested PrefabKind at the given position and rotation.
 */
using UnityEngine;

public class Createthings : MonoBehaviour
{

	/// <summary>
	/// Static handle set in Awake; if several instances exist, the last one to wake replaces the
	/// others.
	/// </summary>
	public static Createthings _create;
	public enum PrefabKind{myfirst,mysecond,mythird,myfourth,myfifth,mysixth,myseventh,myeighth,myninth,mytenth,myeleventh,TwelfthPrefab,mythirteenth,myfourteenth,myfifteenth,mysixteenth,myseventeenth,myeighteenth,mynineteenth,mytwentieth}
	private GameObject myfirst;
	private GameObject mysecond;
	private GameObject mythird;
	private GameObject myfourth;
	private GameObject myfifth;
	private GameObject mysixth;
	private GameObject myseventh;
	private GameObject myeighth;
	private GameObject myninth;
	private GameObject mytenth;
	private GameObject myeleventh;
	private GameObject mytwelfth;
	private GameObject mythirteenth;
	private GameObject myfourteenth;
	private GameObject myfifteenth;
	private GameObject mysixteenth;
	private GameObject myseventeenth;
	private GameObject myeighteenth;
	private GameObject mynineteenth;
	private GameObject mytwentieth;

	void Awake ()
	{
		_create = this;
		// A zero-duration iTween move that puts this object at the origin.
		iTween.MoveTo(gameObject,new Vector3(0f,0f,0f),0f);
	}

	void Start ()
	{
	}

	/// <summary>
	/// All twenty loads run on every call, whichever kind is asked for, so each spawn pays for
	/// twenty resource lookups. The clone returned by Instantiate is not kept, so callers get no
	/// reference to the object they spawned.
	/// </summary>
	public void create (Createthings.PrefabKind type,Vector3 pos,Quaternion single)
	{
		myfirst = Resources.Load ("Prefab01") as GameObject;
		mysecond = Resources.Load ("Prefab02") as GameObject;
		// Field order and resource numbers differ: mythird loads Prefab06, myfifth Prefab05 and
		// myseventh Prefab03, so a PrefabKind's position does not give the resource number.
		mythird = Resources.Load ("Prefab06") as GameObject;
		myfourth = Resources.Load ("Prefab07") as GameObject;
		myfifth = Resources.Load ("Prefab05") as GameObject;

		mysixth = Resources.Load ("Prefab11") as GameObject;
		myseventh = Resources.Load ("Prefab03") as GameObject;
		myeighth = Resources.Load ("Prefab08") as GameObject;
		myninth = Resources.Load ("Prefab09") as GameObject;
		mytenth = Resources.Load ("Prefab10") as GameObject;

		// myeleventh loads Prefab18, mytwelfth Prefab04 and myeighteenth Prefab12. A PrefabKind
		// value therefore maps through these fields and not straight to the matching file name.
		myeleventh = Resources.Load ("Prefab18") as GameObject;
		mytwelfth = Resources.Load ("Prefab04") as GameObject;
		mythirteenth = Resources.Load ("Prefab13") as GameObject;
		myfourteenth = Resources.Load ("Prefab14") as GameObject;
		myfifteenth = Resources.Load ("Prefab15") as GameObject;
		
		mysixteenth = Resources.Load ("Prefab16") as GameObject;
		myseventeenth = Resources.Load ("Prefab17") as GameObject;
		myeighteenth = Resources.Load ("Prefab12") as GameObject;
		mynineteenth = Resources.Load ("Prefab19") as GameObject;
		mytwentieth = Resources.Load ("Prefab20") as GameObject;

		// A kind with no case reaches the default branch and spawns nothing.
		switch (type) {
		case PrefabKind.myfirst:
			Instantiate(myfirst,pos, single);
			break;
		case PrefabKind.mysecond:
			Instantiate(mysecond,pos, single);
			break;
		case PrefabKind.mythird:
			Instantiate(mythird,pos, single);
			break;
		case PrefabKind.myfourth:
			Instantiate(myfourth,pos, single);
			break;
		case PrefabKind.myfifth:
			Instantiate(myfifth,pos, single);
			break;
		case PrefabKind.mysixth:
			Instantiate(mysixth,pos, single);
			break;

		case PrefabKind.myseventh:
			Instantiate(myseventh,pos, single);
			break;
		case PrefabKind.myeighth:
			Instantiate(myeighth,pos, single);
			break;
		case PrefabKind.myninth:
			Instantiate(myninth,pos, single);
			break;
		case PrefabKind.mytenth:
			Instantiate(mytenth,pos, single);
			break;
		case PrefabKind.myeleventh:
			Instantiate(myeleventh,pos, single);
			break;
		// TwelfthPrefab is named differently from the other kinds but uses mytwelfth, which holds
		// Prefab04.
		case PrefabKind.TwelfthPrefab:
			Instantiate(mytwelfth,pos, single);
			break;
		case PrefabKind.mythirteenth:
			Instantiate(mythirteenth,pos, single);
			break;
		case PrefabKind.myfourteenth:
			Instantiate(myfourteenth,pos, single);
			break;
		case PrefabKind.myfifteenth:
			Instantiate(myfifteenth,pos, single);
			break;
		case PrefabKind.mysixteenth:
			Instantiate(mysixteenth,pos, single);
			break;
		case PrefabKind.myseventeenth:
			Instantiate(myseventeenth,pos, single);
			break;
		case PrefabKind.myeighteenth:
			Instantiate(myeighteenth,pos, single);
			break;
		case PrefabKind.mynineteenth:
			Instantiate(mynineteenth,pos, single);
			break;
		case PrefabKind.mytwentieth:
			Instantiate(mytwentieth,pos, single);
			break;
		default:
			break;
		}
	}

	void Update ()
	{
	}
}
