/*
 * Drives a player animal's movement, animation flags, collisions, scoring and end-of-level flow
 * from one rigidbody, Animator and the shared GameManager state. FixedUpdate calls PlayerMovement
 * only during GAMEPLAY while no attack is running; PlayerMovement sorts joystick, tilt or keyboard
 * input into bands and then calls lionTranslate and lionTurn. OnCollisionEnter turns hits into
 * coins, health loss, food counts, or a call to gameEnd or LevelComplete. Both of those switch the
 * state to CAMERAROTATION, which stops movement and collision scoring. Update then spins the
 * camera pivot until a tap picks CRASHED or LEVELCOMPLETE. Many steps are delayed with Invoke, so
 * Animator booleans are set now and cleared later by reset methods.
 */
using UnityEngine;

public class Wheels4Control : MonoBehaviour {
	
	private int motor ;
	private int brake ;
	private float steer_max = 20 ;
	private int STEER_Constant = 30;
	private int motor_max = 20 ;
	private int brake_max = 80 ;
	private float speed ;
	private bool isLevelFinished ;
	private bool frontTurn = true ;
	private bool  isJump;
	private EasyMobileJoystick joyStick;
	private GameObject emptyBody;
	private bool isLevelFailOrComplete ;
	/// <summary>
	/// Spawn points for blood splats; bleed picks index 0, 1 or 2, so this array needs at least
	/// three entries.
	/// </summary>
	public Transform[] bloodSplatPos ;
	private GameObject bloodSplat ;
	private GameObject bloodCrush ;
	/// <summary>
	/// Degrees per second for the camera-pivot spin in Update; Start sets 40, and gameEnd and
	/// LevelComplete set 30.
	/// </summary>
	private int rotationAngle ;
	/// <summary>
	/// Set by Attack and AttackOnPress and cleared by resetAttack; while true, FixedUpdate skips
	/// PlayerMovement, so the lunge plays out without input.
	/// </summary>
	private bool isAttacked ;
	private bool isSurprised ;
	private bool isRun ;
	private GameObject attackedAnimal ;
	private float forceFactor = default(float);
	private float distance  ;
	private float refTime ;
	/// <summary>
	/// Read by Update's tap check, which is taken only while this is false.
	/// </summary>
	private bool isRotateCamera ;
	private GameObject escapedDeer ;
	private int faults ;
	private int successPoints ;
	private int HurdlesCross ;
	private string parentName  ;
	/// <summary>
	/// Neutral tilt captured by setAccelerometerReference; the tilt controls measure forward lean
	/// as Input.acceleration.y minus this value.
	/// </summary>
	private float refVal ;
	private bool isAlreadyReset ;
	private bool jumpState ;
	private float val ;
	/// <summary>
	/// Tilt lean relative to refVal, written each tilt-mode step in PlayerMovement and read by
	/// lionTranslate to choose forward or backward motion.
	/// </summary>
	private float calculatedSpeed ;
	private bool isPreviousStateRun ;
	/// <summary>
	/// Latch that lets only one food hit count per 2.5 seconds; set in OnCollisionEnter and cleared
	/// by CheckCollision.
	/// </summary>
	private bool CollisionDetect ;
	/// <summary>
	/// Running total of degrees the camera pivot has turned during CAMERAROTATION; the spin stops
	/// once it reaches 500.
	/// </summary>
	private float rotate ;
	
	private void Start() {
		CollisionDetect = false;
		frontTurn = true ;
		// The Animator booleans work as a set of flags; most branches below turn one on and clear
		// the rest, so that only one state is requested at a time.
		gameObject.GetComponent<Animator>(). SetBool ("IsIdle",true);
		gameObject.GetComponent<Animator>(). SetBool ("IsGameOver", false);
		isPreviousStateRun = false;
		jumpState = false;
		attackedAnimal = null;
		isAttacked = false;
		isSurprised = false;
		rotationAngle = 40;
		isRotateCamera = false;
		distance = 0;
		isRun = false;
		motor = 0;
		brake = 0;
		rotate = 0;
		// Moves the rigidbody's center of mass three units below its local origin, which makes the
		// body harder to tip over when it is not kinematic.
		GetComponent<Rigidbody>().centerOfMass = new Vector3(0, -3, 0);
		isLevelFinished = false;
		bloodSplat = (GameObject)Resources.Load("BloodSplat");
		bloodCrush = (GameObject)Resources.Load("BloodCrush");
		// EmptyBody is looked up by name, so a scene without that object makes the next line
		// throw.
		emptyBody = GameObject.Find("EmptyBody");
		// Rotate takes Euler degrees; here the arguments are the quaternion's x, y and z
		// components, with 180 added to y.
		emptyBody.transform.Rotate(emptyBody.transform.rotation.x,emptyBody.transform.rotation.y + 180,emptyBody.transform.rotation.z);
		// Food still to eat, indexed [episode-1, level-1]: three episodes of six levels each, so
		// episode 2 level 3 starts at 12. The table is rebuilt on every Start, so counts lowered
		// in OnCollisionEnter start fresh on each load.
		Constants.totalFoodPerLevel = new int[,]{{5,5,8,8,8,10},{5,9,12,9,11,17},{7,10,9,9,15,13}};
		isAlreadyReset = false;
		// Mode 2 is the joystick mode, as FixedUpdate shows; its tutorial callout waits two
		// seconds, while tilt mode gets its callout from setAccelerometerReference.
		if(UserPrefs.accelerometerFactor == 2){
					Invoke("CreateCallOut",2);
				}
	}
	
	private void Update() {
		// On time-over every motion flag is cleared and IsGameOver is set, and the joystick is
		// switched off; the state check runs each frame, so the flags are reapplied every frame
		// while the state holds.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.TIMEOVER ){
			gameObject.GetComponent<Animator>(). SetBool ("IsGameOver",true);
			gameObject.GetComponent<Animator>(). SetBool ("IsWalk", false);
			gameObject.GetComponent<Animator>(). SetBool ("IsRun", false);
			gameObject.GetComponent<Animator>(). SetBool ("IsAttack", false);
			gameObject.GetComponent<Animator>(). SetBool ("IsLeftTurn", false);
			gameObject.GetComponent<Animator> (). SetBool ("IsRightTurn", false);
			gameObject.GetComponent<Animator>(). SetBool ("IsAttackOnPress", false);
			if(UserPrefs.accelerometerFactor == 2){
					joyStick.enableJoyStick = false;
				}
		}
			if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION )
			{
				// At 30 degrees per second the 500-degree cap takes about 16.7 seconds to reach;
				// after that the pivot stays still but taps are still read.
				if(rotate<500 ){
					rotate += rotationAngle * Time.deltaTime;
				emptyBody.transform.Rotate(Vector3.down * Time.deltaTime * rotationAngle);
				}
				
				// A tap ends the rotation phase; isLevelFailOrComplete is false after GameOver and
				// true after LevelComplete, which picks the failure or success state.
				if(Input.GetMouseButtonDown ( 0 ) && !isRotateCamera ){
					if(!isLevelFailOrComplete){
						if(UserPrefs.accelerometerFactor == 2){
							joyStick.enableJoyStick = false;
						}
						SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND,GameManager.GameState.CRASHED);
					}else{
						if(UserPrefs.accelerometerFactor == 2){
							joyStick.enableJoyStick = false;
						}
						SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND,GameManager.GameState.LEVELCOMPLETE);
					}
				}
			}
	}
	
	private void FixedUpdate(){
		// The joystick is looked up lazily on the first physics step in joystick mode; the lookup
		// needs an object tagged Joystick that carries EasyMobileJoystick.
		if(joyStick == null && UserPrefs.accelerometerFactor == 2){
			joyStick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<EasyMobileJoystick>();
			Debug.LogError("XXXX   ===="+joyStick.position.x);
		}
		
		// Movement runs only in GAMEPLAY while no attack lunge is active; the end-of-level states
		// therefore freeze input handling here.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY && !isAttacked){
			// Modes 2 and 1 both go to PlayerMovement, which separates joystick and tilt by
			// itself; any other mode value holds the body idle.
			if(UserPrefs.accelerometerFactor == 2 ){
				PlayerMovement();
			}else if(UserPrefs.accelerometerFactor == 1 ){
				PlayerMovement();
			}else{
				if(!gameObject.GetComponent<Animator>().GetBool ("IsIdle")){
					gameObject.GetComponent<Animator>().SetBool ("IsIdle",true);
					// The body becomes kinematic only on the step where IsIdle goes from false to
					// true; later steps leave isKinematic as it is.
					gameObject.GetComponent<Rigidbody>().isKinematic = true;
				}

				gameObject.GetComponent<Animator>().SetBool ("IsWalk",false);
				gameObject.GetComponent<Animator>().SetBool ("IsRun",false);
				gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
				gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
				gameObject.GetComponent<Animator>().SetBool ("IsLeftTurn",false);
				gameObject.GetComponent<Animator>().SetBool ("IsRightTurn",false);
				gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",false);
				gameObject.GetComponent<Animator>().SetBool ("IsAttackOnPress",false);
			}
		}
	}

	public void setAccelerometerReference(){
		Debug.LogError("setAccelerometerReference");
		// The current forward tilt becomes the zero point, so a device held at any angle here
		// reads as standing still.
		refVal = Input.acceleration.y;
		// The tutorial callout shows only on episode 1 level 1; CreateCallOut checks the same
		// condition again.
		if(UserPrefs.currentLevel == 1 && UserPrefs.currentEpisode == 1){
					CreateCallOut();
				}
	}
	
	private void GetInputTouch(){
		Debug.LogError("=============for cw ");
	}

		private void OnTriggerEnter(Collider collisionInfo){
			
		Debug.LogError("=============for cw "+collisionInfo.gameObject.name);
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY ){
			// Touching the object named Plane001 during play clears jumpState, which Jump sets.
			if(collisionInfo.gameObject.name == "Plane001"){
				Debug.LogError("Horse trigger with grass ");
				jumpState = false;
			}
		}
	}
	
	private void OnTriggerStay(Collider collisionInfo){
	}
	
	private void OnTriggerExit(Collider collisionInfo){
	}
	
	private void OnCollisionEnter(Collision collisionInfo)
	{
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY ){
			// Together the tag checks and the name tests make this branch fire only for an object
			// named Cone whose tag is not MainBase, SucessPoint or mine. The mine tag is excluded
			// here, so mine hits always reach the blast branch below.
			if(collisionInfo.gameObject.tag != "MainBase" && collisionInfo.gameObject.tag != "SucessPoint" && collisionInfo.gameObject.tag != "mine" &&
				collisionInfo.gameObject.name == "Cone"&& collisionInfo.gameObject.name != "CarFront"){
				gameEnd();
			}else{

				if(collisionInfo.gameObject.name.Equals("Plane001")){
				}else
				if(collisionInfo.gameObject.tag == "eat" && !CollisionDetect){
					CollisionDetect = true;
					Invoke("CheckCollision",2.5f);
					Debug.LogError("Collision Identified");
					playSound(collisionInfo.gameObject);
					if(gameObject.GetComponent<Animator>().GetBool("IsAttack") || gameObject.GetComponent<Animator>().GetBool("IsAttackOnPress")){
						Constants.totalFoodPerLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel-1] -= 1;
					}
					// This check also runs when nothing was subtracted; repeated LevelComplete
					// calls are ignored once isLevelFinished is set.
					if(Constants.totalFoodPerLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel-1] == 0){
						
						Invoke("LevelComplete",1.6f);
					}
				}else if(collisionInfo.gameObject.name == "Cone" || collisionInfo.gameObject.name == "Dustbin" || 
				collisionInfo.gameObject.name == "SwitchBox" || collisionInfo.gameObject.name == "LightLamp" || collisionInfo.gameObject.name == "Garbage" ||
				collisionInfo.gameObject.name == "NewsPaper" ||collisionInfo.gameObject.name == "PhoneBooth" || collisionInfo.gameObject.name == "LightPole" ||
				collisionInfo.gameObject.name == "SignalLight" || collisionInfo.gameObject.name == "Barrel" || collisionInfo.gameObject.name == "BoundaryGrill" || 
				collisionInfo.gameObject.name == "BrickWall" || collisionInfo.gameObject.name == "Barrel"){

					Debug.LogError("Set Extra Score");
					// Every named street object in the list above plays the metal sound and pays 5
					// coins on every contact, since no latch guards this branch.
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.METALSOUND);
					// The HUD score component is found through an object tagged Thumb; each reward
					// branch looks it up again.
					HudMenuListener existingScore = GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener>();
					existingScore.SetExtraScore("+5 Coins");
					UserPrefs.totalCoins += 5;
				}else if(collisionInfo.gameObject.name == "Hydrint"){
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WATERSOUND);
					HudMenuListener existingScore = GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener>();
					existingScore.SetExtraScore("+5 Coins");
					UserPrefs.totalCoins += 5;
				}else if(collisionInfo.gameObject.name == "Tree01" || collisionInfo.gameObject.name == "Tree02" || collisionInfo.gameObject.name == "Tree" || 
				collisionInfo.gameObject.name == "Tree03" || collisionInfo.gameObject.name == "WoodenFence" || collisionInfo.gameObject.name == "Tree" ){
					// Only an object named exactly Tree gets a sound here, because playSound has
					// no case for Tree01, Tree02, Tree03 or WoodenFence.
					playSound(collisionInfo.gameObject);
					HudMenuListener existingScore = GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener>();
					existingScore.SetExtraScore("+10 Coins");
					UserPrefs.totalCoins += 10;
				}else if(collisionInfo.gameObject.tag == "mine" || collisionInfo.gameObject.name == "OilDrum"){
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BLASTSOUND);
					HudMenuListener healthBar = GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HudMenuListener>();
					
					// A blast above four bars sets the bar to 4; at four or fewer the bar is set
					// to its current value and the run ends, so BarCounter 6 becomes 4 while 4
					// ends the run.
					if(healthBar.BarCounter > 4){
						healthBar.SetHealthBar(4);
					}else{
						healthBar.SetHealthBar(healthBar.BarCounter);
						gameEnd();
					}
				}else if(collisionInfo.gameObject.name == "Audi" || collisionInfo.gameObject.name == "MonsterTruck"){
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.VEHICLECOLLISION);
				}else if(collisionInfo.gameObject.tag == "Bullet" || collisionInfo.gameObject.name ==  "AxeMan"){
					// bleed spawns a splat at one of the first three bloodSplatPos points before
					// health is checked, so a fatal hit still shows blood.
					bleed();
					HudMenuListener healthBar = GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HudMenuListener>();
					
					// A bullet or axe hit sets health to 3 while more than 3 bars remain.
					// Otherwise it ends the run.
					if(healthBar.BarCounter > 3){
						healthBar.SetHealthBar(3);
						bulletHit();
					}else{
						healthBar.SetHealthBar(healthBar.BarCounter);
						gameEnd();
					}
				}
			}
		}
	}

	private void CheckCollision(){
		// Invoked 2.5 seconds after a counted food hit; clearing the latch lets the next food
		// contact count.
		CollisionDetect = false;
	}
	
	private void bulletHit(){
		// Turns on the hit pose and clears the motion flags, then resetIdle returns to idle after
		// half a second; FixedUpdate can still set motion flags during that time.
		if(!gameObject.GetComponent<Animator>().GetBool("IsHit")){
			gameObject.GetComponent<Animator>().SetBool("IsHit",true);
		}
		gameObject.GetComponent<Animator>().SetBool("IsIdle",false);
		gameObject.GetComponent<Animator>().SetBool("IsWalk",false);
		gameObject.GetComponent<Animator>().SetBool("IsRun",false);
		gameObject.GetComponent<Animator>().SetBool("IsAttack",false);
		gameObject.GetComponent<Animator>().SetBool("IsWalkBack",false);
		gameObject.GetComponent<Animator>().SetBool("IsLeftTurn",false);
		gameObject.GetComponent<Animator>().SetBool("IsRightTurn",false);
		gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
		Invoke("resetIdle",0.5f);
		
	}

	private void resetIdle(){
		// Sets IsIdle and clears every other motion flag, including IsHit, which ends the pose
		// that bulletHit started.
		if(!gameObject.GetComponent<Animator>().GetBool("IsIdle")){
			gameObject.GetComponent<Animator>().SetBool("IsIdle",true);
		}
		gameObject.GetComponent<Animator>().SetBool("IsHit",false);
		gameObject.GetComponent<Animator>().SetBool("IsWalk",false);
		gameObject.GetComponent<Animator>().SetBool("IsRun",false);
		gameObject.GetComponent<Animator>().SetBool("IsAttack",false);
		gameObject.GetComponent<Animator>().SetBool("IsDeath",false);
		gameObject.GetComponent<Animator>().SetBool("IsLeftTurn",false);
		gameObject.GetComponent<Animator>().SetBool("IsRightTurn",false);
		gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
		gameObject.GetComponent<Animator>().SetBool("IsWalkBack",false);
	}
	
	private void OnGUI() {
	}

	private void playSound(GameObject hitObject){
		// Matches the collided object's exact name to a GameManager sound state; any name without
		// a case plays nothing.
		switch (hitObject.name)
		{
			case "Tree":
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.TREEFALLINGSOUND);
				break;
			case "Prey":
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.SCREAMSOUND);
				break;
			case "bufallo":
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUFALLOSOUND);
				break;
				
			case "Deer":
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.DEERSOUND);
				break;
				
			case "Zebra":
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ZEBRASOUND);
				break;
				
			default:
				break;
		}
	}
	
	
	public void gameEnd()
	{
		// Moving to CAMERAROTATION stops FixedUpdate movement and collision scoring, since both
		// require GAMEPLAY. The slower 30 degrees per second sets the camera spin, and kinematic
		// mode freezes the body where it stands. The death pose follows one second later in
		// GameOver.
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.VEHICLECRASHSOUND,GameManager.GameState.CAMERAROTATION);
		rotationAngle = 30;
		gameObject.GetComponent<Rigidbody>().isKinematic = true;
		Invoke("GameOver",1);
	}
	
	public void GameLevelComplete(){
		Debug.LogError("Gravity ");
		// The same 1.6-second delay as a level finished by eating, so both paths end alike.
		Invoke("LevelComplete",1.6f);
	}
	
	public void GameLevelFail(){
		gameEnd();
	}
	
	public void GameOver()
	{
		// Clearing this routes the next tap in Update to CRASHED; setting isLevelFinished stops
		// any pending LevelComplete from running.
		isLevelFailOrComplete = false;
		isLevelFinished = true;
		// EmptyBody is put back at its parent's origin; its rotation is left to the Update spin.
		emptyBody.transform.localPosition = new Vector3(0,0,0);
		gameObject.GetComponent<Animator>(). SetBool ("IsDeath", true);
		gameObject.GetComponent<Animator>(). SetBool ("IsIdle", false);
		gameObject.GetComponent<Animator>(). SetBool ("IsWalk", false);
		gameObject.GetComponent<Animator>(). SetBool ("IsRun", false);
		gameObject.GetComponent<Animator>(). SetBool ("IsAttack", false);
		gameObject.GetComponent<Animator>(). SetBool ("IsAttackOnPress", false);
		gameObject.GetComponent<Animator>(). SetBool ("IsWalkBack", false);
	}
	private void changeCamState(){
		GameObject.FindGameObjectWithTag("MainCamera").gameObject.SendMessage("SetLionCamera");
	}

	private void LevelComplete(){
		// Runs only once per level: the GAMEPLAY check fails after gameEnd, and isLevelFinished
		// blocks repeats from several food hits or GameLevelComplete.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY && !isLevelFinished){
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.APPLAUSESOUND,GameManager.GameState.CAMERAROTATION);
			rotationAngle = 30;
			GetComponent<Rigidbody>().isKinematic = true;
			if(!gameObject.GetComponent<Animator>(). GetBool ("IsGameOver")){
				gameObject.GetComponent<Animator>(). SetBool ("IsGameOver", true);
			}
			gameObject.GetComponent<Animator>(). SetBool ("IsWalk", false);
			gameObject.GetComponent<Animator>(). SetBool ("IsRun", false);
			gameObject.GetComponent<Animator>(). SetBool ("IsIdle", true);
			gameObject.GetComponent<Animator>(). SetBool ("IsAttack", false);
			gameObject.GetComponent<Animator>(). SetBool ("IsRollingDeath", false);
			gameObject.GetComponent<Animator>(). SetBool ("IsWalkBack", false);
			gameObject.GetComponent<Animator>(). SetBool ("IsRunFast", false);
			gameObject.GetComponent<Animator>(). SetBool("IsAttackOnPress",false);
			// IsGameOver stays on for 4.9 seconds, after which backToIdle clears it and leaves
			// IsIdle set.
			Invoke("backToIdle",4.9f);
			emptyBody.transform.localPosition = new Vector3(0,0,0);
			isLevelFailOrComplete = true;
			isLevelFinished = true;
			// SendMessage calls SetLionCamera on a component of the object tagged MainCamera.
			GameObject.FindGameObjectWithTag("MainCamera").gameObject.SendMessage("SetLionCamera");
			// Ends with a fixed 50-coin level bonus through GameManager, apart from the per-hit
			// coins added to UserPrefs.totalCoins.
			SingeltonBase<GameManager>.Instance.AddCoins(50);
		}
	}

	public void  PlayerMovement() {
		// Mobile players and the two editors use the joystick or tilt controls; every other
		// platform falls through to the keyboard axes in the else branch.
		if(Application.platform == RuntimePlatform.Android || Application.platform ==  RuntimePlatform.IPhonePlayer
				|| Application.platform ==  RuntimePlatform.WindowsEditor || Application.platform ==  RuntimePlatform.OSXEditor){	

			// When Constants.isWhip is set, neither the joystick nor the tilt branch runs on these
			// platforms, so no movement or flag change comes from this method.
			if(UserPrefs.accelerometerFactor == 2 && !Constants.isWhip){
				// Joystick y is sorted into bands: [0, 0.1) idle, (0.1, 0.25) walk, 0.25 and above
				// run, (-0.1, 0) idle, (-0.25, -0.1) and below -0.25 walk back. Exactly 0.1, -0.1
				// or -0.25 matches no band, so the flags and kinematic setting from the last step
				// stay.
				if(joyStick.position.y >= 0 && joyStick.position.y < 0.1){
					// Kinematic in the idle bands keeps the body from drifting or being pushed
					// while the stick rests near center.
					gameObject.GetComponent<Rigidbody>().isKinematic = true;
					
					if(!gameObject.GetComponent<Animator>().GetBool ("IsIdle")){
						gameObject.GetComponent<Animator>().SetBool ("IsIdle",true);
					}

					gameObject.GetComponent<Animator>().SetBool ("IsWalk",false);
					gameObject.GetComponent<Animator>().SetBool ("IsRun",false);
					gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
					gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
					gameObject.GetComponent<Animator>().SetBool ("IsLeftTurn",false);
					gameObject.GetComponent<Animator>().SetBool ("IsRightTurn",false);
					gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",false);
					gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
				}else if(joyStick.position.y > 0.1  && joyStick.position.y < 0.25){
					// Walk and run both move through lionTranslate, which scales speed by the
					// stick's y, so the bands mainly choose the animation.
					gameObject.GetComponent<Rigidbody>().isKinematic = false;
					
						if(gameObject.GetComponent<Animator>().GetBool ("IsIdle")){
						}
						if(!gameObject.GetComponent<Animator>().GetBool ("IsWalk")){
							gameObject.GetComponent<Animator>().SetBool ("IsWalk",true);
						}

						gameObject.GetComponent<Animator>().SetBool ("IsRun",false);
						gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
						gameObject.GetComponent<Animator>().SetBool ("IsIdle",false);
						gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
						gameObject.GetComponent<Animator>().SetBool ("IsLeftTurn",false);
						gameObject.GetComponent<Animator>().SetBool ("IsRightTurn",false);
						gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",false);
						gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
						lionTranslate();
						lionTurn();
				}else if(joyStick.position.y >= 0.25 ){
					
					gameObject.GetComponent<Rigidbody>().isKinematic = false;
					
						if(gameObject.GetComponent<Animator>().GetBool ("IsIdle")){
						}
						if(!gameObject.GetComponent<Animator>().GetBool ("IsRun")){
							gameObject.GetComponent<Animator>().SetBool ("IsRun",true);
						}

						gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",false);
						gameObject.GetComponent<Animator>().SetBool ("IsWalk",false);
						gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
						gameObject.GetComponent<Animator>().SetBool ("IsIdle",false);
						gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",false);
						gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
						gameObject.GetComponent<Animator>().SetBool ("IsLeftTurn",false);
						gameObject.GetComponent<Animator>().SetBool ("IsRightTurn",false);
						gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
						isPreviousStateRun = true;
						lionTranslate();
						lionTurn();
					
				}else if(joyStick.position.y < 0 && joyStick.position.y > -0.1){
					gameObject.GetComponent<Rigidbody>().isKinematic = true;
					
					if(!gameObject.GetComponent<Animator>().GetBool ("IsIdle")){
						gameObject.GetComponent<Animator>().SetBool ("IsIdle",true);
					}

					gameObject.GetComponent<Animator>().SetBool ("IsWalk",false);
					gameObject.GetComponent<Animator>().SetBool ("IsRun",false);
					gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
					gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
					gameObject.GetComponent<Animator>().SetBool ("IsLeftTurn",false);
					gameObject.GetComponent<Animator>().SetBool ("IsRightTurn",false);
					gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
					gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",false);

				}else if(joyStick.position.y < -0.1  && joyStick.position.y > -0.25){
					gameObject.GetComponent<Rigidbody>().isKinematic = false;
					
						if(!gameObject.GetComponent<Animator>().GetBool ("IsWalkBack")){
							gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",true);
						}

						gameObject.GetComponent<Animator>().SetBool ("IsRun",false);
						gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
						gameObject.GetComponent<Animator>().SetBool ("IsIdle",false);
						gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
						gameObject.GetComponent<Animator>().SetBool ("IsLeftTurn",false);
						gameObject.GetComponent<Animator>().SetBool ("IsRightTurn",false);
						gameObject.GetComponent<Animator>().SetBool ("IsWalk",false);
						gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
						lionTranslate();
						lionTurn();
					
				}else if(joyStick.position.y < -0.25 ){
					gameObject.GetComponent<Rigidbody>().isKinematic = false;
					
						if(gameObject.GetComponent<Animator>().GetBool ("IsIdle")){
						}
						if(!gameObject.GetComponent<Animator>().GetBool ("IsWalkBack")){
							gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",true);
						}

						gameObject.GetComponent<Animator>().SetBool ("IsRun",false);
						gameObject.GetComponent<Animator>().SetBool ("IsWalk",false);
						gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
						gameObject.GetComponent<Animator>().SetBool ("IsIdle",false);
						gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
						gameObject.GetComponent<Animator>().SetBool ("IsLeftTurn",false);
						gameObject.GetComponent<Animator>().SetBool ("IsRightTurn",false);
						gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
						isPreviousStateRun = true;
						lionTranslate();
						lionTurn();
					
				}
				

			}else if(UserPrefs.accelerometerFactor == 1 && !Constants.isWhip){
				// Forward lean relative to the stored neutral; with refVal 0.30 and a reading of
				// 0.45 the value is 0.15, which lands in the walk band.
				calculatedSpeed =  (Input.acceleration.y - refVal);
						// Near neutral, a sideways tilt past 0.1 calls turnWhileStanding on every
						// physics step while the tilt holds, so each step turns another 20
						// degrees.
						if(calculatedSpeed > -0.01 && calculatedSpeed < 0.06){
							if(Input.acceleration.x < -0.1 || Input.acceleration.x > 0.1 ){
								turnWhileStanding();
							}
						}
						// Bands for the lean value: (-0.01, 0.12) idle, (0.12, 0.2] walk, above
						// 0.2 run, below -0.02 walk back. Exactly 0.12, and anything from -0.02 to
						// -0.01, matches no band and keeps the last step's flags.
						if(calculatedSpeed > -0.01 && calculatedSpeed < 0.12){
							gameObject.GetComponent<Rigidbody>().isKinematic = true;

							if(!gameObject.GetComponent<Animator>().GetBool ("IsIdle")){
								gameObject.GetComponent<Animator>().SetBool ("IsIdle",true);
							}

							gameObject.GetComponent<Animator>().SetBool ("IsWalk",false);
							gameObject.GetComponent<Animator>().SetBool ("IsRun",false);
							gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
							gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
							gameObject.GetComponent<Animator>().SetBool ("IsLeftTurn",false);
							gameObject.GetComponent<Animator>().SetBool ("IsRightTurn",false);
							gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",false);
							gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
						}else if(calculatedSpeed >0.12 && calculatedSpeed <= 0.2){
						gameObject.GetComponent<Rigidbody>().isKinematic = false;

						if(!gameObject.GetComponent<Animator>().GetBool ("IsWalk")){
							gameObject.GetComponent<Animator>().SetBool ("IsWalk",true);
						}

						gameObject.GetComponent<Animator>().SetBool ("IsRun",false);
						gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
						gameObject.GetComponent<Animator>().SetBool ("IsIdle",false);
						gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
						gameObject.GetComponent<Animator>().SetBool ("IsLeftTurn",false);
						gameObject.GetComponent<Animator>().SetBool ("IsRightTurn",false);
						gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
						gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",false);
						lionTranslate();
						lionTurn();
					}else if(calculatedSpeed > 0.2){
							gameObject.GetComponent<Rigidbody>().isKinematic = false;

							if(!gameObject.GetComponent<Animator>().GetBool ("IsRun")){
								gameObject.GetComponent<Animator>().SetBool ("IsRun",true);
							}

							gameObject.GetComponent<Animator>().SetBool ("IsWalk",false);
							gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
							gameObject.GetComponent<Animator>().SetBool ("IsIdle",false);
							gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
							gameObject.GetComponent<Animator>().SetBool ("IsLeftTurn",false);
							gameObject.GetComponent<Animator>().SetBool ("IsRightTurn",false);
							gameObject.GetComponent<Animator>().SetBool ("IsAttackOnPress",false);
							gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",false);
							isPreviousStateRun = true;
							lionTranslate();
							lionTurn();
					}else if(calculatedSpeed < -0.02){
							if(!gameObject.GetComponent<Animator>().GetBool("IsWalkBack")){
								gameObject.GetComponent<Animator>().SetBool("IsWalkBack",true);
							}

							gameObject.GetComponent<Animator>().SetBool ("IsRun",false);
							gameObject.GetComponent<Animator>().SetBool ("IsWalk",false);
							gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
							gameObject.GetComponent<Animator>().SetBool ("IsIdle",false);
							gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
							gameObject.GetComponent<Animator>().SetBool ("IsLeftTurn",false);
							gameObject.GetComponent<Animator>().SetBool ("IsRightTurn",false);
							gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
							lionTranslate();
							lionTurn();
					}
		}
		} else if(!isAttacked){
			// Keyboard Vertical bands: (0.01, 0.1) walk, above 0.1 run, below -0.1 walk back, and
			// anything else idle. When isWhip is set, the last branch overrides all of them with a
			// fast run.
			if(Input.GetAxis("Vertical") > 0.01f && Input.GetAxis("Vertical") < 0.1f && !Constants.isWhip){
				gameObject.GetComponent<Rigidbody>().isKinematic = false;

				if(!gameObject.GetComponent<Animator>().GetBool ("IsWalk")){
					gameObject.GetComponent<Animator>().SetBool ("IsWalk",true);
				}

				gameObject.GetComponent<Animator>().SetBool ("IsRun",false);
				gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
				gameObject.GetComponent<Animator>().SetBool ("IsIdle",false);
				gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
				gameObject.GetComponent<Animator>().SetBool ("IsLeftTurn",false);
				gameObject.GetComponent<Animator>().SetBool ("IsRightTurn",false);
				gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",false);
				gameObject.GetComponent<Animator>().SetBool ("IsAttackOnPress",false);
				lionTranslate();
			}else if(Input.GetAxis("Vertical") > 0.1f && !Constants.isWhip){
				gameObject.GetComponent<Rigidbody>().isKinematic = false;

				if(!gameObject.GetComponent<Animator>().GetBool ("IsRun")){
					gameObject.GetComponent<Animator>().SetBool ("IsRun",true);
				}

				gameObject.GetComponent<Animator>().SetBool ("IsWalk",false);
				gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
				gameObject.GetComponent<Animator>().SetBool ("IsIdle",false);
				gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
				gameObject.GetComponent<Animator>().SetBool ("IsLeftTurn",false);
				gameObject.GetComponent<Animator>().SetBool ("IsRightTurn",false);
				gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",false);
				gameObject.GetComponent<Animator>().SetBool ("IsAttackOnPress",false);
				isPreviousStateRun = true;
				lionTranslate();
			}else if(Input.GetAxis("Vertical") < -0.1f && !Constants.isWhip){
				gameObject.GetComponent<Rigidbody>().isKinematic = false;

				if(!gameObject.GetComponent<Animator>().GetBool ("IsWalkBack")){
					gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",true);
				}

				gameObject.GetComponent<Animator>().SetBool ("IsIdle",false);
				gameObject.GetComponent<Animator>().SetBool ("IsWalk",false);
				gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
				gameObject.GetComponent<Animator>().SetBool ("IsHit",false);
				gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
				gameObject.GetComponent<Animator>().SetBool ("IsRollingDeath",false);
				gameObject.GetComponent<Animator>().SetBool ("IsRun",false);
				gameObject.GetComponent<Animator>().SetBool ("IsRunFast",false);
				gameObject.GetComponent<Animator>().SetBool ("IsAttackOnPress",false);
				isPreviousStateRun = true;
				lionTranslate();
			}else if(!Constants.isWhip){
				gameObject.GetComponent<Rigidbody>().isKinematic = true;

				if(!gameObject.GetComponent<Animator>().GetBool ("IsIdle")){
					gameObject.GetComponent<Animator>().SetBool ("IsIdle",true);
				}

				gameObject.GetComponent<Animator>().SetBool ("IsWalk",false);
				gameObject.GetComponent<Animator>().SetBool ("IsRun",false);
				gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
				gameObject.GetComponent<Animator>().SetBool ("IsHit",false);
				gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
				gameObject.GetComponent<Animator>().SetBool ("IsRollingDeath",false);
				gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",false);
				gameObject.GetComponent<Animator>().SetBool ("IsAttackOnPress",false);
			}else{
				// The whip branch moves the body at a fixed 10 units per second in lionTranslate,
				// forward or back by the sign of Vertical.
				gameObject.GetComponent<Rigidbody>().isKinematic = false;

				if(!gameObject.GetComponent<Animator>().GetBool ("IsRunFast")){
					gameObject.GetComponent<Animator>().SetBool ("IsRunFast",true);
				}

				gameObject.GetComponent<Animator>().SetBool ("IsWalkBack",false);
				gameObject.GetComponent<Animator>().SetBool ("IsIdle",false);
				gameObject.GetComponent<Animator>().SetBool ("IsWalk",false);
				gameObject.GetComponent<Animator>().SetBool ("IsRun",false);
				gameObject.GetComponent<Animator>().SetBool ("IsAttack",false);
				gameObject.GetComponent<Animator>().SetBool ("IsHit",false);
				gameObject.GetComponent<Animator>().SetBool ("IsDeath",false);
				gameObject.GetComponent<Animator>().SetBool ("IsRollingDeath",false);
				gameObject.GetComponent<Animator>().SetBool ("IsAttackOnPress",false);
				lionTranslate();
			}

			// When moving forward, Horizontal steers smoothly at up to 40 degrees per second: 0.5
			// at a 0.02-second step turns 0.4 degrees. Otherwise a sideways press snaps 20
			// degrees, and the turn flag blocks another snap until resetTurn clears it after 0.5
			// seconds.
			if(Input.GetAxis("Vertical") > 0.001f){
				float angle = Input.GetAxis("Horizontal");
				if(angle < -0.1 || angle > 0.1){
					Vector3 deltaPositionX = new Vector3(0, angle * 40 * Time.deltaTime, 0);
					transform.Rotate(deltaPositionX);
				}
			}else if(Input.GetAxis("Horizontal") < -0.1 && !gameObject.GetComponent<Animator>().GetBool("IsLeftTurn")){
				gameObject.GetComponent<Animator>().SetBool("IsLeftTurn",true);
				Invoke("resetTurn",0.5f);
				gameObject.transform.Rotate(0,-20,0);
			}else if(Input.GetAxis("Horizontal") > 0.1 && !gameObject.GetComponent<Animator>().GetBool("IsRightTurn")){
				gameObject.transform.Rotate(0,20,0);
				gameObject.GetComponent<Animator>().SetBool("IsRightTurn",true);
				Invoke("resetTurn",0.5f);
			}
		}
	}
	
	 	/// <summary>
	 	/// Clears both turn flags; the snap turns rely on this to allow the next 20-degree step.
	 	/// </summary>
	 	private void resetTurn(){
			gameObject.GetComponent<Animator>().SetBool("IsRightTurn",false);
			gameObject.GetComponent<Animator>().SetBool ("IsLeftTurn",false);
	}
	
	private void setwolfRunTest(){
		gameObject.GetComponent<Animator> ().SetBool ("IsRun", true);
	}
	
	private void resetWolfRunTest(){
		gameObject.GetComponent<Animator> ().SetBool ("IsRun", false);
	}

	private void lionTranslate(){

				// Translate works in local space, so z moves the body along its facing, and
				// Time.deltaTime turns the factors into units per second.
				if(Application.platform == RuntimePlatform.Android || Application.platform ==  RuntimePlatform.IPhonePlayer
				|| Application.platform ==  RuntimePlatform.WindowsEditor || Application.platform ==  RuntimePlatform.OSXEditor){	
					if(UserPrefs.accelerometerFactor == 2 ){
						// Forward joystick speed is y times Constants.walkSpeed; backward uses a
						// fixed factor of 3, so full back stick (-1) gives -3 units per second.
						if(joyStick.position.y > 0){
							Vector3 deltaPosition = new Vector3(0,0,joyStick.position.y * Constants.walkSpeed * Time.deltaTime);
							transform.Translate(deltaPosition);
						}else{
							Debug.LogError("Back Walk");
							Vector3 deltaPosition = new Vector3(0,0,joyStick.position.y * 3f * Time.deltaTime);
							transform.Translate(deltaPosition);
						}
							
					}else if(calculatedSpeed > 0.12){
							Vector3 deltaPosition = new Vector3(0, 0, (Input.acceleration.y - refVal) * Constants.walkSpeed * 2f * Time.deltaTime);
							transform.Translate(deltaPosition);
					}else if(calculatedSpeed < -0.02){
						Vector3 deltaPosition = new Vector3(0, 0, calculatedSpeed * 7f * Time.deltaTime);
						transform.Translate(deltaPosition);
					}
						
				}else if(!isAttacked){
					if(Constants.isWhip){
						Vector3 deltaPosition = Vector3.zero;
						if(Input.GetAxis("Vertical") > 0){
							deltaPosition = new Vector3(0, 0, 10* Time.deltaTime);
						}else{
							deltaPosition = new Vector3(0, 0, -10* Time.deltaTime);
						}
						transform.Translate(deltaPosition);
					}else{
						float vertical = Input.GetAxis("Vertical");
						// Keyboard speed is the raw Vertical axis times 6 units per second, so
						// half input moves 3 units per second.
						Vector3 deltaPosition = new Vector3(0, 0, vertical* 6f * Time.deltaTime);
						transform.Translate(deltaPosition);
					}
				}
	}

	private void lionTurn(){
			// Yaw rate is the horizontal input times 50 degrees per second outside a small dead
			// zone, 0.06 for the joystick and 0.05 for tilt; a stick x of 0.5 turns 25 degrees per
			// second.
			if(UserPrefs.accelerometerFactor == 2 ){
				if(joyStick.position.x > 0.06f ){
					Vector3 deltaPositionX = new Vector3(0, joyStick.position.x * 50* Time.deltaTime, 0);
					transform.Rotate(deltaPositionX);
				}else if(joyStick.position.x < -0.06f){
					Vector3 deltaPositionX = new Vector3(0, joyStick.position.x * 50* Time.deltaTime, 0);
					transform.Rotate(deltaPositionX);
				}
			}else if (Input.acceleration.x < -0.05)
			{
					Vector3 deltaPositionX = new Vector3(0, Input.acceleration.x* 50* Time.deltaTime, 0);
					transform.Rotate(deltaPositionX);
			}
			else if (Input.acceleration.x > 0.05)
			{
					Vector3 deltaPositionX = new Vector3(0, Input.acceleration.x* 50* Time.deltaTime, 0);
					transform.Rotate(deltaPositionX);
			}
	}
	
	/// <summary>
	/// Sets isAlreadyReset, then turns in place 20 degrees toward the tilt side and starts the
	/// matching turn animation, cleared by resetTurn after half a second. Any x of -0.1 or above
	/// counts as a right turn.
	/// </summary>
	private void turnWhileStanding(){
		isAlreadyReset = true;
		if(UserPrefs.accelerometerFactor == 2){
			
			if(Input.acceleration.x < -0.1){
					// In joystick mode the Euler arguments are the quaternion's x, y and z
					// components, with 20 subtracted from or added to y.
					gameObject.transform.Rotate(gameObject.transform.rotation.x,gameObject.transform.rotation.y - 20,gameObject.transform.rotation.z);
					gameObject.GetComponent<Animator>().SetBool("IsLeftTurn",true);
					Invoke("resetTurn",0.5f);
			}else{
				gameObject.transform.Rotate(gameObject.transform.rotation.x,gameObject.transform.rotation.y + 20,gameObject.transform.rotation.z);
				gameObject.GetComponent<Animator>().SetBool("IsRightTurn",true);
				Invoke("resetTurn",0.5f);
			}
		}else if (UserPrefs.accelerometerFactor == 1){
			if(Input.acceleration.x < -0.1){
					gameObject.transform.Rotate(0,-20,0);
					gameObject.GetComponent<Animator>().SetBool("IsLeftTurn",true);
					Invoke("resetTurn",0.5f);
			}else{
				gameObject.transform.Rotate(0,20,0);
				gameObject.GetComponent<Animator>().SetBool("IsRightTurn",true);
				Invoke("resetTurn",0.5f);
			}
		}
	}
	
	/// <summary>
	/// Starts the left-turn animation and clears the motion flags and IsGameOver; the body itself
	/// is not rotated here.
	/// </summary>
	private void turnLeft(){
		if(!gameObject.GetComponent<Animator>().GetBool("IsLeftTurn")){
			gameObject.GetComponent<Animator>().SetBool("IsLeftTurn",true);
		}
		gameObject.GetComponent<Animator>().SetBool("IsWalk",false);
		gameObject.GetComponent<Animator>().SetBool("IsRun",false);
		gameObject.GetComponent<Animator>().SetBool("IsAttack",false);
		gameObject.GetComponent<Animator>().SetBool("IsIdle",false);
		gameObject.GetComponent<Animator>().SetBool("IsGameOver",false);
		gameObject.GetComponent<Animator>().SetBool("IsRightTurn",false);
		gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
	}
	
	/// <summary>
	/// Mirror of turnLeft for the right-turn flag; it also does not rotate the body.
	/// </summary>
	private void turnRight(){
		
		if(!gameObject.GetComponent<Animator>().GetBool("IsRightTurn")){
			gameObject.GetComponent<Animator>().SetBool("IsRightTurn",true);
		}
		gameObject.GetComponent<Animator>().SetBool("IsWalk",false);
		gameObject.GetComponent<Animator>().SetBool("IsRun",false);
		gameObject.GetComponent<Animator>().SetBool("IsAttack",false);
		gameObject.GetComponent<Animator>().SetBool("IsIdle",false);
		gameObject.GetComponent<Animator>().SetBool("IsGameOver",false);
		gameObject.GetComponent<Animator>().SetBool("IsLeftTurn",false);
		gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
	}
	
	public void setGravity(){
		// Gravity is on for two seconds only, after which resetGravity turns it off again; a
		// second call schedules a second reset.
		GetComponent<Rigidbody>().useGravity = true;
		Invoke("resetGravity",2f);
	}
	
	private void resetGravity(){
		Debug.LogError("Reseting Gravity");
		GetComponent<Rigidbody>().useGravity = false;
	}
	
	private void RemovePhysics(){
	}
	
	private void AddPhysics(){
	}

	private void SharkSpeed(){
		// Picks the top motor value for vehicle 1, 2 or 3; any other vehicle keeps the value
		// already stored, 20 unless changed.
		switch(UserPrefs.currentVehicle){
			case 1:motor_max = 64;
			break;
			case 2:motor_max = 22;
			break;
			case 3:motor_max = 25;
			break;
		}
	}
	
	public void RollingDeath(){
		// gameEnd runs first and schedules GameOver one second later, which sets IsDeath true
		// after IsDeath is cleared here, so the death flag comes back on.
		gameEnd();
		gameObject.GetComponent<Animator>().SetBool("IsRollingDeath",true);
		gameObject.GetComponent<Animator>().SetBool("IsIdle",false);
		gameObject.GetComponent<Animator>().SetBool("IsWalk",false);
		gameObject.GetComponent<Animator>().SetBool("IsRun",false);
		gameObject.GetComponent<Animator>().SetBool("IsHit",false);
		gameObject.GetComponent<Animator>().SetBool("IsDeath",false);
	}
	
	private void surprised(){
		// The isSurprised latch stops repeat calls from restarting the two-second pose until
		// resetSurprise clears it.
		if(!isSurprised){
			isSurprised = true;
			gameObject.GetComponent<Animator>().SetBool("IsSurprised",true);
			gameObject.GetComponent<Animator>().SetBool("IsAttack",false);
			gameObject.GetComponent<Animator>().SetBool("IsIdle",false);
			gameObject.GetComponent<Animator>().SetBool("IsWalk",false);
			gameObject.GetComponent<Animator>().SetBool("IsRun",false);
			gameObject.GetComponent<Animator>().SetBool("IsHit",false);
			gameObject.GetComponent<Animator>().SetBool("IsDeath",false);
			gameObject.GetComponent<Animator>().SetBool("IsRunFast",false);
			gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
			Invoke("resetSurprise", 2f);
		}
	}

	public void resetSurprise(){
		gameObject.GetComponent<Animator>().SetBool("IsIdle",true);
		gameObject.GetComponent<Animator>().SetBool("IsSurprised",false);
		gameObject.GetComponent<Animator>().SetBool("IsAttack",false);
		gameObject.GetComponent<Animator>().SetBool("IsWalk",false);
		gameObject.GetComponent<Animator>().SetBool("IsRun",false);
		gameObject.GetComponent<Animator>().SetBool("IsHit",false);
		gameObject.GetComponent<Animator>().SetBool("IsDeath",false);
		gameObject.GetComponent<Animator>().SetBool("IsRunFast",false);
		gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
		isSurprised = false;
	}
	
	public void AttackOnPress(){
		// The isAttacked latch lets only one lunge run at a time and pauses PlayerMovement until
		// resetAttack runs 0.7 seconds later. The IsAttackOnPress flag set here is what lets a
		// food hit during the lunge lower the food count.
		if(!isAttacked)
		{
				isAttacked = true;
				gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",true);
				gameObject.GetComponent<Animator>().SetBool("IsAttack",false);
				gameObject.GetComponent<Animator>().SetBool("IsIdle",false);
				gameObject.GetComponent<Animator>().SetBool("IsWalk",false);
				gameObject.GetComponent<Animator>().SetBool("IsRun",false);
				gameObject.GetComponent<Animator>().SetBool("IsHit",false);
				gameObject.GetComponent<Animator>().SetBool("IsDeath",false);
				gameObject.GetComponent<Animator>().SetBool("IsRunFast",false);
				
				ApplyForceJump();
				Invoke("resetAttack",0.7f);
		}
	}

	/// <summary>
	/// Same latch as AttackOnPress but with no lunge force and a longer 1.2-second hold; IsAttack
	/// also counts food hits.
	/// </summary>
	public void Attack(){
		if(!isAttacked)
		{
				isAttacked = true;
				gameObject.GetComponent<Animator>().SetBool("IsAttack",true);
				gameObject.GetComponent<Animator>().SetBool("IsIdle",false);
				gameObject.GetComponent<Animator>().SetBool("IsWalk",false);
				gameObject.GetComponent<Animator>().SetBool("IsRun",false);
				gameObject.GetComponent<Animator>().SetBool("IsHit",false);
				gameObject.GetComponent<Animator>().SetBool("IsDeath",false);
				gameObject.GetComponent<Animator>().SetBool("IsRunFast",false);
				gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
				Invoke("resetAttack",1.2f);
		}
	}
	
	private void ApplyForceJump(){
		// VelocityChange adds 5 units per second up and 7 forward in the body's local frame at
		// once, ignoring mass; a kinematic body at that moment does not respond.
		Vector3 force = new Vector3(0f,5f,7f);
			gameObject.GetComponent<Rigidbody>().AddRelativeForce(force, ForceMode.VelocityChange);
		
	}

	/// <summary>
	/// Ends both attack kinds, returns to idle and releases isAttacked, so movement resumes on the
	/// next physics step.
	/// </summary>
	private void resetAttack(){
		gameObject.GetComponent<Animator>().SetBool("IsAttack",false);
		gameObject.GetComponent<Animator>().SetBool("IsAttackOnPress",false);
		gameObject.GetComponent<Animator>().SetBool("IsIdle",true);
		gameObject.GetComponent<Animator>().SetBool("IsWalk",false);
		gameObject.GetComponent<Animator>().SetBool("IsRun",false);
		gameObject.GetComponent<Animator>().SetBool("IsHit",false);
		gameObject.GetComponent<Animator>().SetBool("IsDeath",false);
		isAttacked = false;
	}
	
	private void Jump()
	{
		// Marks the jump for OnTriggerEnter to clear on landing and enables gravity for two
		// seconds; a sound state other than NONE is reset to NONE.
		jumpState = true;
		setGravity();
	 	if(SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.NONE)
    	{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
    	}
	}
	
	private void ApplyForce()
	{
		// Adds an instant local velocity of 10.75 up and 5.5 forward; the log reads the old
		// constant force before it is replaced with a strong downward force. The object needs a
		// ConstantForce component, or these lines throw.
		Vector3 force = new Vector3 (0f,10.75f,5.5f);
		gameObject.GetComponent<Rigidbody>().AddRelativeForce(force, ForceMode.VelocityChange);
		
		Debug.LogError(" constant force apply jump="+gameObject.GetComponent<ConstantForce>().force);
		gameObject.GetComponent<ConstantForce>().force = new Vector3(0, -100000f, 0);
	}
	
	private void bleed()
	{
    	// Random.Range with int arguments excludes the upper bound, so only spawn points 0 to 2
    	// are used.
    	Instantiate(bloodSplat,bloodSplatPos[Random.Range(0,3)].position,Quaternion.identity);
	}
	
	private void JumpWaterSplashBleeed()
	{
	}

	private void CreateCallOut(){

		// Shows the tutorial callout only on episode 1 level 1; joystick mode gets the touch
		// prompt and other modes the tilt prompt, and each showing is logged as a design event.
		if(UserPrefs.currentLevel == 1 && UserPrefs.currentEpisode == 1){
					if(UserPrefs.accelerometerFactor == 2){
						Instantiate(Resources.Load("TouchCallOut"));
					}else{
						Instantiate(Resources.Load("TiltCallOut"));
					}
					SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:Tutorial");
				}
	}
	private void backToIdle(){
		// Runs 4.9 seconds after LevelComplete to drop the game-over pose set there.
		gameObject.GetComponent<Animator>(). SetBool ("IsGameOver", false);
	}
	
}
