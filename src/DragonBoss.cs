/*
 * Runs the dragon boss fight. EnemyChangeState chooses between walking to a target spot, clawing a
 * nearby hero or the wizard, a wing gust, and a random pick of breath, skeleton summons or
 * shields, with each choice gated by a per-action cooldown. StartAction stamps that cooldown,
 * records startedAction and fires an animator trigger. The public callbacks such as Roar,
 * BrethFireBall, StartWind and NewShieldUp clear startedAction so that a new action can be chosen.
 * TimeLast derives a phase from the remaining HP and roars whenever it changes. Stamina scales
 * incoming damage: each shield break lowers it and LongRoar restores it.
 */
using UnityEngine;
using System.Collections;using System;

public class DragonBoss : Person {

	public AudioSource scratchSound;
	public AudioSource wingSound;
	public AudioSource step1Sound;
	public AudioSource step2Sound;
	public AudioSource roarSound;
	public AudioSource longRoarSound;
	public AudioSource dieSound;
	public AudioSource shieldUp;
	public AudioSource brethSound;
	/// <summary>
	/// Set in StartSettings; FireBallEnemy reads its phase to size its explosions.
	/// </summary>
	public static DragonBoss boss;
	/// <summary>
	/// Length of a wing gust in seconds; it is also the exponent of the gust's power falloff and
	/// the total spread of the skeleton spawns.
	/// </summary>
	const float windTime = 1.5f;
	public BossLifeBar lifebar;

	public int phase=1;
	/// <summary>
	/// 1 means hits deal 10% damage and 0 means full damage; see Atacked.
	/// </summary>
	float stamina=1f;

	int actionCount;
	float[] actionsLastTimes;
	/// <summary>
	/// Starting two seconds in the past puts the gust state above 1 at age 0, so no wind blows
	/// until StartWind is called.
	/// </summary>
	float windStartTime = -2f;

	/// <summary>
	/// Stays 0, so the boss does not move, until SetSpeed is called.
	/// </summary>
	float move;

	bool wizInRange;

	bool moveForvard=true;

	/// <summary>
	/// Non-null while an action is under way, which blocks picking another random action.
	/// </summary>
	public DragonActions? startedAction = null;

	public enum DragonActions{
		FIRE_BRETH,
		NFIRE_BRETH,
		SKELETONS,
		SHILD_FIRE,
		SHIELD_MECHANIC,
		SHIELD_POISON,
		ROAR,
		WING,
		CLAW
	}

	public enum DragonSounds{
		scratch,
		wing,
		step1,
		step2,
		roar,
		longRoar,
		die,
		shieldUp,
		breth
	}

	public void PlayDragonSound(DragonSounds ds){
		switch (ds) {
		case DragonSounds.scratch: scratchSound.Play();break;
		case DragonSounds.wing: wingSound.Play();break;
		case DragonSounds.step1: step1Sound.Play();break;
		case DragonSounds.step2: step2Sound.Play();break;
		case DragonSounds.shieldUp: shieldUp.Play();break;
		case DragonSounds.roar: roarSound.Play();break;
		case DragonSounds.longRoar: longRoarSound.Play();break;
		case DragonSounds.die: dieSound.Play();break;
		case DragonSounds.breth: if(!brethSound.isPlaying) brethSound.Play();break;
		}
	}

	protected override void OnPause(bool pause){
		// Pitch 0 halts playback while paused, and 1 resumes it.
		scratchSound.pitch = pause?0:1;
		wingSound.pitch = pause?0:1;
		step1Sound.pitch = pause?0:1;
		step2Sound.pitch = pause?0:1;
		roarSound.pitch = pause?0:1;
		longRoarSound.pitch = pause?0:1;
		dieSound.pitch = pause?0:1;
		shieldUp.pitch = pause?0:1;
		brethSound.pitch = pause?0:1;
	}

	/// <summary>
	/// Cooldown in seconds for each action; NFIRE_BRETH falls through to the default of 100.
	/// </summary>
	float actionDurations(DragonActions action){
		switch (action) {
		case DragonActions.FIRE_BRETH: return 20;
		case DragonActions.SKELETONS: return 45;
		case DragonActions.SHILD_FIRE: return 15;
		case DragonActions.SHIELD_MECHANIC: return 15;
		case DragonActions.SHIELD_POISON: return 15;
		case DragonActions.ROAR: return 35;
		case DragonActions.WING: return 8;
		case DragonActions.CLAW: return 2;
		default: return 100;
		}
	}

	protected override void StartSettings(){
		phase=1;
		actionCount = Enum.GetNames (typeof(DragonActions)).Length;
		actionsLastTimes=new float[actionCount];
		for(int i=0;i<actionsLastTimes.Length;i++){
			float delta=actionDurations((DragonActions)i);
			// Back-dating each entry by half its cooldown makes every action usable half a
			// cooldown after spawn, e.g. SKELETONS (45 s) after 22.5 s.
			actionsLastTimes[i]=(float)Age.TotalSeconds-delta/2;
		}
		// 4 is the upper edge that Move allows; any Position above it destroys the boss.
		Position=4f;
		transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,-0.5f);
		boss = this;
		PlayDragonSound (DragonSounds.longRoar);
	}

	public void SetSpeed(float value){
		move = value;
	}

	public void StartWind(){
		startedAction = null;
		windStartTime = (float)Age.TotalSeconds;
	}

	bool CanDoAction(DragonActions action){
		return actionDurations (action) <= (float)Age.TotalSeconds - actionsLastTimes [(int)action];
	}

	protected override void TimeLast(double seconds){
		float hpPart = actualHP / ability.maxHP;
		// Counts quarters of HP: 100% gives ceil(4)=4, so phase 1; 60% gives ceil(2.4)=3, so phase
		// 2; 20% gives 1, so phase 4; zero HP gives 5.
		int phase = (int)Math.Ceiling(hpPart / 0.25f);
		phase = 5 - phase;
		if (this.phase != phase) {
			this.phase = phase;
			// A phase change starts ROAR and skips movement and wind for this frame.
			StartAction (DragonActions.ROAR);
			return;
		}

		// Passing move times a sign as "seconds" lets SetSpeed scale the step and lets moveForvard
		// reverse it.
		Move(seconds * move * (moveForvard ?1:-1));

		MakeWind(((float)Age.TotalSeconds - windStartTime) / windTime, seconds);
	}

	protected override void Move(double seconds){
		Position-=(float)(seconds*GamePlace.PixelToLength(ability.instanceSpeed))*(Direction?1:-1);
		if(Position<-1||Position>4)Destroy();
	}

	void FixedUpdate(){
		// Eases the life bar toward the real stamina by a tenth of the gap per physics step, e.g.
		// a gap of 0.15 closes by 0.015, until the gap is within 0.0001.
		if (Mathf.Abs (lifebar.Stamina - stamina) > 0.0001) {
			lifebar.Stamina -= (lifebar.Stamina - stamina) / 10;
		}
	}

	void MakeWind(float windState, double seconds){
		if (windState >= 0 && windState <= 1) {
			// The gust centre starts 1 above the boss's Position at state 0 and ends 0.5 below it
			// at state 1, while its half-width grows from about 0.33 to about 1.5 and its power
			// falls from 1 to 0.
			float windContractionEnd = Mathf.Pow (1 - windState, 4) - windState * 0.5f;
			float windRange = Mathf.Pow (windState + 0.4f, 1.2f);
			float windPower = Mathf.Pow(1 - windState, windTime);
			float windEnd = Position + windContractionEnd;
			foreach (var f in GamePlace.friends.transform.GetComponentsInChildren<Person>()) {
				float range = (f.Position - windEnd) / windRange;
				if (range < 1 && range > -1 && f.actualHP>0) {
					float windEffect = Mathf.Cos (Mathf.PI * 0.5f * range);
					// Fenrir (WOLF) is pushed five times harder; others are pushed fully beyond 1, not
					// at all below 0.6, and linearly between, e.g. 0.8 gives 0.5.
					float factor = f.Type==WOLF?5:f.Position > 1 ? 1 : f.Position < 0.6f ? 0 : (f.Position - 0.6f) / 0.4f;
					// The negative sign pushes heroes toward lower Position.
					f.Position += windEffect * windPower * (float)seconds * factor * -2f;
				}
			}
		}
	}

	bool IsInRange(Person p){
		return p == null ? false : p.Position < Position && p.Position > Position - GamePlace.PixelToLength (ability.range);
	}

	public override void EnemyChangeState(){

		var atacker = GetAtacker();

		bool toNearestFriend = atacker != null && Position<3.2f;

		bool toMove = toNearestFriend?false:true;

		if (toNearestFriend) {
			bool atackedInRange=IsInRange (atacker);
			if (atackedInRange) {
				StartAction (DragonActions.CLAW);
				oponent = atacker;
			} else {
				if (CanDoAction (DragonActions.WING)) {
					StartAction (DragonActions.WING);
				}
			}
		} else {

			// Refreshed only in this branch; when an attacker exists, the value from the previous
			// call is used at the end of the method.
			wizInRange = WizardInRange ();

			// The target spot starts at 2.8, moves back 3 units over the full HP range and forward
			// one unit per 90 s of age, and is capped at 2.8; e.g. full HP at 90 s gives 1.8,
			// while half HP at 0 s gives 4.3, capped to 2.8.
			float moveTo = (2.8f + (1 - actualHP / ability.maxHP) * 3) - (float)Age.TotalSeconds/90;
			moveTo = Mathf.Min (2.8f, moveTo);
			float distance = moveTo - Position;
			toMove = Math.Abs (distance) > 0.2f && !wizInRange;
			moveForvard = moveTo < Position;
		}

		animator.SetBool ("move_forvard", moveForvard);

		State = toMove ? WALK : ATACK;

		if (!toMove && !toNearestFriend) {
			if (startedAction == null && !wizInRange) {
				DragonActions[] dragonActions = new DragonActions[] {
					DragonActions.FIRE_BRETH,
					DragonActions.SKELETONS,
					DragonActions.SHILD_FIRE,
					DragonActions.SHIELD_MECHANIC,
					DragonActions.SHIELD_POISON
				};
				var possibleActions = new System.Collections.Generic.List<DragonActions> ();

				foreach (var action in dragonActions) {
					bool needShield = action == DragonActions.SHILD_FIRE || action == DragonActions.SHIELD_MECHANIC || action == DragonActions.SHIELD_POISON;
					// Shield actions are offered only while no shield is up (shieldType 0).
					if (!needShield || shieldType==0) {
						if (CanDoAction (action)) {
							possibleActions.Add (action);
						} 
					}
				}

				if (possibleActions.Count > 0) {
					int i = UnityEngine.Random.Range (0, possibleActions.Count);
					StartAction (possibleActions [i]);
				}
			}
		} 
		if(wizInRange) {
			StartAction (DragonActions.CLAW);
		}
	}

	Person GetAtacker(){
		foreach (var f in GamePlace.friends.transform.GetComponentsInChildren<Person>()) {
			// Dead heroes are skipped; the first hero whose opponent has the boss's ID counts
			// as the attacker.
			if (f != null && f.State != DEATH) {
				var o = f.Oponent;
				if (o != null && o.ID == ID)
					return f;
			}
		}
		return null;
	}

	void StartAction(DragonActions action){
		// The cooldown restarts here even for actions started without a CanDoAction check, such as
		// CLAW and ROAR.
		actionsLastTimes [(int)action] = (float)Age.TotalSeconds;
		startedAction = action;
		switch (action) {
		case DragonActions.FIRE_BRETH: animator.SetTrigger ("fire"); break;
		case DragonActions.WING: animator.SetTrigger ("wing"); break;
		case DragonActions.CLAW:animator.SetTrigger ("claw");break;
		// SKELETONS plays the short roar animation and ROAR plays the long one; NFIRE_BRETH has no
		// trigger.
		case DragonActions.SKELETONS:animator.SetTrigger ("roar");break;
		case DragonActions.ROAR:animator.SetTrigger ("long_roar");break;
		case DragonActions.SHIELD_MECHANIC:animator.SetTrigger ("shield_mechanic");break;
		case DragonActions.SHIELD_POISON:animator.SetTrigger ("shield_poison");break;
		case DragonActions.SHILD_FIRE:animator.SetTrigger ("shield_fire");break;
		}
	}

	public void ClawOponent(){
		startedAction = null;
		if (WizardInRange ()) {
			Wizard.Atacked (NORMALATACK, ability.strength*0.5f,this);
		}
		else if (oponent != null && !oponent.Enemy && IsInRange (oponent)) {
			oponent.Atacked (NORMALATACK, ability.strength*0.5f,this);
		}
	}

	bool WizardInRange(){
		// The wizard counts only while it stands within the attack range minus 0.2 below the
		// boss's Position.
		return Wizard.ActualHP > 0 && Wizard.Position - 0.2f + GamePlace.PixelToLength (ability.range) >= Position;
	}

	public void Roar(){
		startedAction = null;
		StartCoroutine (SummonSceletons ());
	}

	public void LongRoar(){
		startedAction = null;
		stamina = 1f;
	}

	IEnumerator SummonSceletons(){
		// Minions per phase: 2, 3, 3, then 4; phase 1 uses only SKELETON and phase 4 only SKELETON_KNIGHT.
		int count = phase == 1 ? 2 : phase == 2 ? 3 : phase == 3 ? 3 : 4;
		for (int i = 0; i < count; i++) {
			int type = phase == 1 ? SKELETON : phase == 4 ? SKELETON_KNIGHT : UnityEngine.Random.Range(0,2) == 0 ? SKELETON : SKELETON_KNIGHT;
			// Integer division spaces the spawns 150, 75 or 50 px apart, starting 50 px below the
			// boss's pixel position; they are then clamped to 100–355.
			float pos=GamePlace.LengthToPixel (Position) - 50f + (150 / (count - 1) * i);
			float spawnPos=Mathf.Min(355,Mathf.Max (100, pos));
			Person.StartNewPerson (type, spawnPos);
			yield return new WaitForSeconds (windTime / count);
		}
	}

	public void BrethFireBall(){
		startedAction = null;
		Person.StartNewPerson (FIREBALL_ENEMY, true, GamePlace.LengthToPixel(Position - 0.1f));
	}

	public override float Atacked (int type, float value, Person atacker){
		// The multiplier is 0.1 at full stamina and 1 at zero, e.g. stamina 0.85 gives 0.235; each
		// hit is then capped at an eighth of max HP.
		value *= (1 - stamina)*0.9f + 0.1f;
		value = Mathf.Min (value, ability.maxHP / 8);
		return base.Atacked(type, value, atacker);
	}

	public enum ShildTypes{
		Mechanic,Fire,Poison
	}

	public void NewShieldUp(ShildTypes type){
		startedAction = null;
		if (shieldType == 0) {
			// Shield codes 1, 2 and 4 stand for mechanic, fire and poison; an existing shield is
			// kept.
			shieldType = type == ShildTypes.Mechanic ? 1 : type == ShildTypes.Poison ? 4 :  type == ShildTypes.Fire? 2 : 0;
		}
	}

	public override void ShieldDown(){
		float staminaNextValue = stamina * 0.85f;
		// Each broken shield cuts stamina by 15%, e.g. 1, then 0.85, then 0.7225, raising the
		// damage taken.
		stamina = 0 > staminaNextValue ? 0 : staminaNextValue;
	}

	public void OnField(){
		looseStar = true;
	}
}
