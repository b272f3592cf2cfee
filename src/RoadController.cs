/*
 * Builds an endless road ahead of the camera by spawning rows of four lane prefabs, each with a
 * ring and a collider, at rising z. Each row goes through place4Lanes, which moves zvalue forward
 * by 2 and prevRingZ by 1.99 so the next row lands just beyond it. easy_Lanes, medium_Lanes and
 * difficult_Lanes each spawn a batch of rows with different patterns, and halfway through a batch
 * shallPlace makes the next row carry GameEmptyObject. Update picks the batch type from
 * GameControl.score and spawns the next batch once that marker is behind cameraZ, which Settings
 * writes every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RoadController : MonoBehaviour {

	/// <summary>
	/// Index 3 is the default piece for a lane, 0 to 3 come from Random.Range(0, 4), 3 to 6 from
	/// checkRandomPlace and 6 from SpeedupRandom, so the array needs at least seven entries.
	/// </summary>
	public GameObject[] ROAD1;
	public float previousZ = 2F - 0.01F;
	public float prevRingZ = 2F - 0.01F;
	/// <summary>
	/// Static so Settings can write the camera z each frame; Update compares the marker row against
	/// it.
	/// </summary>
	public static float cameraZ;
	public GameObject ring;
	public GameObject collider1;

	public Transform r1;
	public Transform r2;
	public Transform r3;
	public Transform r4;
	public Transform ring1;
	public Transform collider_1;
	public int zvalue = 2;
	public int easyLanes = 20;
	public int medLanes = 20;
	public int diffLanes = 20;
	/// <summary>
	/// Pattern chosen for the previous difficult row, or -1 before the first, so difficult_Lanes
	/// can avoid repeating it.
	/// </summary>
	private int prevR4Place = -1;
	/// <summary>
	/// Update spawns a batch only while this is true and clears it before spawning, so each trigger
	/// adds exactly one batch.
	/// </summary>
	private bool isLevelCalled = false;
	private int difficulty = 1;
	private bool placespeedMark = false;
	private int speedindex = -1;
	public UnityScript.Lang.Array ROAD = new UnityScript.Lang.Array();
	public Transform GameEmptyObject;
	private bool isGameEmptyObjectTransformed = false;
	/// <summary>
	/// When true, the next place4Lanes call moves GameEmptyObject onto that row and clears the
	/// flag.
	/// </summary>
	private bool shallPlace = false;
	public GameObject gameControlGameobject;

	public GameObject[] newCollider;
	public int i;

	void Awake () 
	{
		
		}
	
	// Use this for initialization
	void Start () {
		easy_Lanes();
		

	}

	public void resetfunctioncalled (){

	}
	
	/// <summary>
	/// Must run as a coroutine for the 0.1 second wait to happen; it restores every counter that
	/// placement depends on before clearing GameControl.reset and rebuilding an easy batch from z
	/// 2.
	/// </summary>
	public IEnumerator  reset_Road (){
		prevR4Place = -1;
		isLevelCalled = false;
		difficulty = 1;
		previousZ = 2F - 0.01F;
		prevRingZ = 2F - 0.01F;
		zvalue = 2;
		shallPlace = false;
		isGameEmptyObjectTransformed = false;
		yield return new WaitForSeconds(0.1F);
		GameControl.reset = false;
		easy_Lanes();
	}
	
	
	/// <summary>
	/// Arguments are object, so callers must pass UnityEngine.Object prefabs and a value
	/// convertible to float. Lanes use zValue while the ring and collider use prevRingZ: the first
	/// call puts lanes at z 2 and the ring at 1.99, then leaves zvalue at 4 and prevRingZ at 3.98.
	/// </summary>
	public void  place4Lanes ( object R1 ,   object R2 ,   object R3 ,   object R4 ,   object zValue  ){
		Instantiate((UnityEngine.Object)R1, new Vector3(r1.localPosition.x, r1.localPosition.y, System.Convert.ToSingle(zValue)), Quaternion.identity);
		Instantiate((UnityEngine.Object)R2, new Vector3(r2.localPosition.x, r2.localPosition.y, System.Convert.ToSingle(zValue)), Quaternion.identity);
		Instantiate((UnityEngine.Object)R3, new Vector3(r3.localPosition.x, r3.localPosition.y, System.Convert.ToSingle(zValue)), Quaternion.identity);
		Instantiate((UnityEngine.Object)R4, new Vector3(r4.localPosition.x, r4.localPosition.y, System.Convert.ToSingle(zValue)), Quaternion.identity);
		Instantiate(this.ring, new Vector3(ring1.localPosition.x, ring1.localPosition.y, this.prevRingZ), Quaternion.identity);
		Instantiate(this.collider1, new Vector3(collider_1.localPosition.x, collider_1.localPosition.y, this.prevRingZ), Quaternion.identity);	
		// Marks this row so Update can tell when the camera has moved past it and the next batch
		// is due.
		if(shallPlace){
			Vector3 emptyPosition = GameEmptyObject.localPosition;
			emptyPosition.x = r1.localPosition.x;
			emptyPosition.y = r1.localPosition.y;
			emptyPosition.z = System.Convert.ToSingle(zValue);
			GameEmptyObject.localPosition = emptyPosition;
			isGameEmptyObjectTransformed = true;
			shallPlace = false;
		}
		if(placespeedMark){
			placespeedMark = false;
		}
		zvalue += 2;
		prevRingZ += 1.99F;
	}

	/// <summary>
	/// Acts only when index equals numofLanes: picks speedindex in [range1, range2), or range1 when
	/// that range is empty or reversed, then sets placespeedMark, which the next place4Lanes call
	/// clears.
	/// </summary>
	public void  canspeedPlace ( object index ,   object  numofLanes ,   int  range1 ,   int  range2  ){
			if(object.Equals(index, numofLanes)){
			if(range1 < range2){
				speedindex = UnityEngine.Random.Range(range1, range2);
			}
			else{
				speedindex = range1;
			}
			placespeedMark = true;
		}
	}

	/// <summary>
	/// Integer Random.Range excludes the upper bound, so this returns 3, 4, 5 or 6.
	/// </summary>
	public int  checkRandomPlace ( object direction  ){

		return UnityEngine.Random.Range(3, 7);
		
	}
	
	public int  SpeedupRandom (){
		return 6;
	}
	
	
	/// <summary>
	/// Spawns a collider at z 0 and three rows of index 3 pieces, then easyLanes random rows whose
	/// layout depends on Xindex 0 to 3.
	/// </summary>
	public void  easy_Lanes (){
		Instantiate(collider1, new Vector3(collider_1.localPosition.x, collider_1.localPosition.y, 0F), Quaternion.identity);
		place4Lanes(ROAD1[3], ROAD1[3], ROAD1[3], ROAD1[3], zvalue);
		
		place4Lanes(ROAD1[3], ROAD1[3], ROAD1[3], ROAD1[3], zvalue);
		place4Lanes(ROAD1[3], ROAD1[3], ROAD1[3], ROAD1[3], zvalue);
		
		int i = 1;
		int Xindex;
		while(i <= easyLanes){
			
			Xindex = UnityEngine.Random.Range(0, 4);
			if(Xindex == 0){
				place4Lanes(ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], ROAD1[3], ROAD1[3], zvalue);
			}
			else {
				if(Xindex == 1){
					place4Lanes(ROAD1[SpeedupRandom()], ROAD1[3], ROAD1[3], ROAD1[UnityEngine.Random.Range(0, 4)], zvalue);
				}
				else {
					if(Xindex == 2){
						place4Lanes(ROAD1[3], ROAD1[checkRandomPlace(1)], ROAD1[3], ROAD1[SpeedupRandom()], zvalue);
					}
					else {
						if(Xindex == 3){
							place4Lanes(ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], ROAD1[checkRandomPlace(1)], ROAD1[checkRandomPlace(1)], zvalue);
						}
					}
				}
			}
			
			// Integer division: with easyLanes 20 this fires after the tenth random row, so the
			// eleventh carries the marker.
			if(i == easyLanes/2){
				shallPlace = true;
			}
			
			i++;
		}
		isLevelCalled = true;
	}

	/// <summary>
	/// Returns val2 unchanged when it differs from val1. When they match and val1 is 0 to 3, it
	/// returns Random.Range(3, 4), which is always 3 for ints: (2, 2) gives 3 while (2, 1) gives 1.
	/// Null is returned only for equal values outside 0 to 3.
	/// </summary>
	public object  CHECKRANDOM ( object val1 ,   object val2  ){
		if(object.Equals(val2, val1)){
			if(object.Equals(val1, 0)){
				val2 = UnityEngine.Random.Range(3, 4);
				return val2;
			}
			else{
				if(object.Equals(val1, 1)){
					val2 = UnityEngine.Random.Range(3, 4);
					return val2;
				}
				else{
					if(object.Equals(val1, 2)){
						val2 = UnityEngine.Random.Range(3, 4);
						return val2;
					}
					else{
						if(object.Equals(val1, 3)){
							val2 = UnityEngine.Random.Range(3, 4);
							return val2;
						}
					}
				}
			}
		}
		else{
			return val2;
		}
		return null;
	}

	/// <summary>
	/// Called for Xindex 0, where CHECKRANDOM has already turned a 0 into 3, so val2 is 1, 2 or 3
	/// and each has a branch.
	/// </summary>
	public void  placemedium1 ( object val2 ,   object  index  ){
		if(object.Equals(val2, 1)){
			place4Lanes(ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], ROAD1[3], ROAD1[checkRandomPlace(1)], zvalue);
		}
		else{
			if(object.Equals(val2, 2)){
				place4Lanes(ROAD1[3], ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], ROAD1[3], zvalue);
			}
			else{
				if(object.Equals(val2, 3)){
					place4Lanes(ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], ROAD1[3], ROAD1[UnityEngine.Random.Range(0, 4)], zvalue);
				}
			}
		}
	}

	/// <summary>
	/// Called for Xindex 1; a val2 of 1 has become 3, leaving 0, 2 and 3.
	/// </summary>
	public void  placemedium2 ( object val2 ,   object  index  ){
		if(object.Equals(val2, 0)){
			place4Lanes(ROAD1[checkRandomPlace(2)], ROAD1[3], ROAD1[3], ROAD1[3], zvalue);
		}
		else{
			if(object.Equals(val2, 2)){
				place4Lanes(ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], ROAD1[3], ROAD1[checkRandomPlace(1)], zvalue);
			}
			else{
				if(object.Equals(val2, 3)){
					place4Lanes(ROAD1[3], ROAD1[3], ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], zvalue);
				}
			}
		}
	}

	/// <summary>
	/// Called for Xindex 2; a val2 of 2 has become 3, leaving 0, 1 and 3.
	/// </summary>
	public void  placemedium3 ( object val2 ,   object  index  ){
		if(object.Equals(val2, 0)){
			place4Lanes(ROAD1[3], ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], ROAD1[checkRandomPlace(1)], zvalue);
		}
		else{
			if(object.Equals(val2, 1)){
				place4Lanes(ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], ROAD1[3], ROAD1[UnityEngine.Random.Range(0, 4)], zvalue);
			}
			else{
				if(object.Equals(val2, 3)){
					place4Lanes(ROAD1[checkRandomPlace(2)], ROAD1[3], ROAD1[3], ROAD1[UnityEngine.Random.Range(0, 4)], zvalue);
				}
			}
		}
	}

	public void  placemedium4 ( object val2 ,   object  index  ){
		if(object.Equals(val2, 0)){
			place4Lanes(ROAD1[checkRandomPlace(1)], ROAD1[3], ROAD1[3], ROAD1[3], zvalue);
		}
		else{
			if(object.Equals(val2, 1)){
				place4Lanes(ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], ROAD1[checkRandomPlace(1)], ROAD1[3], zvalue);
			}
			else{
				if(object.Equals(val2, 2)){
					place4Lanes(ROAD1[3], ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], ROAD1[3], zvalue);
				}
			}
		}
	}

	/// <summary>
	/// Draws Xindex and val1 for each row, lets CHECKRANDOM replace a val1 equal to Xindex with 3,
	/// and hands val1 to the placemedium method for that Xindex. Unlike easy_Lanes, isLevelCalled
	/// is set at the midpoint together with shallPlace.
	/// </summary>
	public void  medium_Lanes (){
		isGameEmptyObjectTransformed = false;	
		int i = 1;
		int Xindex;
		int val1;
		while(i <= medLanes){
			
			Xindex = UnityEngine.Random.Range(0, 4);
			val1 = UnityEngine.Random.Range(0, 4);
			val1 = System.Convert.ToInt32(CHECKRANDOM(Xindex, val1));

			if(Xindex == 0){
				placemedium1(val1, i);
			}
			else {
				if(Xindex == 1){
						placemedium2(val1, i);
							}
				else {
					if(Xindex == 2){
						placemedium3(val1, i);
					}
					else {
						if(Xindex == 3){
							placemedium4(val1, i);
						}
					}
				}
			}
			if(i == medLanes/2){
				shallPlace = true;
				isLevelCalled = true;
			}
			i++;
		}
	}
	
	/// <summary>
	/// Returns a lane next to val1: 0 gives 1, 1 gives 0 or 2, 2 gives 1 or 3, anything else gives
	/// 2. Random.Range(0, 2) is a coin flip between 0 and 1, so a val1 of 0 to 3 is never returned
	/// as itself.
	/// </summary>
	public int  checkforPrevLane ( object val1  ){
		int neighbourLane;
		if(object.Equals(val1, 0)){
			neighbourLane = 1;
		}
		else {
			if(object.Equals(val1, 1)){
				val1 = UnityEngine.Random.Range(0, 2);
				if(!object.Equals(val1, 0)){
					neighbourLane = 2;
				}
				else{
					neighbourLane = 0;
				}
			}
			else {
				if(object.Equals(val1, 2)){
					val1 = UnityEngine.Random.Range(0, 2);
					if(!object.Equals(val1, 0)){
						neighbourLane = 3;
					}
					else{
						neighbourLane = 1;
					}
				}
				else {
					neighbourLane = 2;
				}
			}
		}		
		
		return neighbourLane;
	}
	
	
	/// <summary>
	/// A pattern equal to the previous row's is swapped for a neighbour, so consecutive rows
	/// differ: previous 2 and drawn 2 yields 1 or 3. prevR4Place keeps its value between batches
	/// and only reset_Road sets it back to -1.
	/// </summary>
	public void  difficult_Lanes (){
		Debug.Log("difficult_Lanes");

		isGameEmptyObjectTransformed = false;	
		int i = 1;
		while(i <= diffLanes){
			int Xindex = UnityEngine.Random.Range(0, 4);
			if(prevR4Place == -1){
				prevR4Place = Xindex;
			}
			else {
				if(Xindex == prevR4Place){
					prevR4Place = checkforPrevLane(Xindex);
				}
				else{
					prevR4Place = Xindex;
				}
			}
			if(prevR4Place == 0){
				place4Lanes(ROAD1[3], ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], ROAD1[checkRandomPlace(1)], zvalue);
			}
			else {
				if(prevR4Place == 1){
					place4Lanes(ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], zvalue);
				}
				else {
					if(prevR4Place == 2){
						place4Lanes(ROAD1[3], ROAD1[checkRandomPlace(1)], ROAD1[3], ROAD1[UnityEngine.Random.Range(0, 4)], zvalue);
					}
					else {
						if(prevR4Place == 3){
							place4Lanes(ROAD1[UnityEngine.Random.Range(0, 4)], ROAD1[3], ROAD1[checkRandomPlace(1)], ROAD1[3], zvalue);
						}
					}
				}
			}
			if(i == diffLanes/2){
				shallPlace = true;
				isLevelCalled = true;
			}
			i++;
		}
	}

	/// <summary>
	/// Scores 1 to 99 give difficulty 1, 101 to 299 give 2 and above 300 give 3; a score of 0, 100
	/// or 300 keeps the previous difficulty. The marker's world z is compared with the camera's
	/// local z.
	/// </summary>
	void Update () 	
	{
		
		if(GameControl.score > 0 && GameControl.score < 100){
			difficulty = 1;
		}
		else if(GameControl.score > 100 && GameControl.score < 300){
			difficulty = 2;
		}
		else if(GameControl.score > 300){
			difficulty = 3;
		}
		
		if(isLevelCalled == true){
			if(GameEmptyObject.position.z < cameraZ){
				if(difficulty == 1){
					isLevelCalled = false;
					easy_Lanes();
				}
				else if(difficulty == 2){
					Debug.Log("med level is called 1");
					isLevelCalled = false;
					medium_Lanes();
				}
				else if(difficulty == 3){
					Debug.Log("difficult level is called 2");
					isLevelCalled = false;
					difficult_Lanes();
				}
			}
		}
	}
}
