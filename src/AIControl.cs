/*
 * Runs the AI for one snake. It is a MonoBehaviour on the snake's GameObject that owns an
 * FSMSystem, fills it with configured states and ticks it once per frame with the snake's
 * SnakeHead. States reach the machine by one of two routes. SetAIStateList builds them by name
 * from a list of AIData records. SetAIType picks one of the fixed presets by number. Both routes
 * empty the machine first and then add states in a set order, so whichever of them runs last
 * decides the snake's behaviour. Awake has to run before either route, because every state is
 * built with the SnakeHead it caches, and Update ticks only while this component's own flag is set
 * and the level is not paused.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIControl : MonoBehaviour {
  /// <summary>
  /// Fetched from the same GameObject in Awake and handed to every state built below, so this
  /// component needs a SnakeHead next to it; without one, reading isPlayer in Awake fails.
  /// </summary>
  private SnakeHead snakeHead;
  /// <summary>
  /// Copied once in Awake and passed only to CompeteEat states. If snakeHead.isPlayer changes
  /// later, states built afterwards still get the value read at Awake.
  /// </summary>
  private bool isPlayer;
  /// <summary>
  /// Public, so it can be assigned before Awake runs; Awake creates a new machine only when it is
  /// still null, and every method here works on this one instance.
  /// </summary>
  public FSMSystem fsmSys;
  /// <summary>
  /// This is a separate field from Unity's Behaviour.enabled. Disable and Enable flip only this
  /// flag, so Unity still calls Update every frame and the check inside Update is what stops the
  /// ticking. It starts true.
  /// </summary>
  private bool enabled = true;

  /// <summary>
  /// Caches the SnakeHead and its isPlayer flag and makes sure a machine exists. This must happen
  /// before any Add or SetAIType call, because those build states from snakeHead and add them to
  /// fsmSys.
  /// </summary>
  private void Awake() {
    snakeHead = GetComponent<SnakeHead>();
    isPlayer = snakeHead.isPlayer;
    // Keeps a machine that was already assigned and creates one only when the field is null.
    if (fsmSys == null) {
      fsmSys = new FSMSystem();

    }
  }
  /// <summary>
  /// Returns the live machine held in fsmSys, so any state added or removed through it changes what
  /// this snake does on the next Update.
  /// </summary>
  public FSMSystem GetFSMSys() {
    return fsmSys;
  }

  /// <summary>
  /// Stops ticking without removing any state. Enable resumes with the same states, so use
  /// ClearStates or a SetAIType call to change the behaviour itself.
  /// </summary>
  public void Disable() {
    this.enabled = false;
  }

  public void Enable() {
    this.enabled = true;
  }

  /// <summary>
  /// Empties the machine and nothing else. A snake flag set by a preset, such as bEggFirst in type
  /// 206, is not reset here.
  /// </summary>
  public void ClearStates() {
    fsmSys.ClearAllState();
  }

  private void Update() {
    // Two gates apply: the local flag and the level's pause state. LevelManager.Instance is read
    // every frame while the flag is set, so it must exist while this component runs.
    if (enabled && !LevelManager.Instance.isPaused) {
      fsmSys.Update(snakeHead);
    }

  }
  /// <summary>
  /// Replaces all states with ones built from data records. It clears first, so an empty list
  /// leaves the snake with no states at all, and records whose state name matches no branch are
  /// skipped without an error.
  /// </summary>
  public void SetAIStateList(List<AIData> _aiList) {
    fsmSys.ClearAllState();

    // States are added in list order, one per matching record, so two records with the same name
    // add two states of that kind. A null list makes the foreach throw.
    foreach (AIData aidata in _aiList) {
      // The comparison is on the lowercased name, so "Wander", "WANDER" and "wander" all match. A
      // record whose state is null throws here.
      if (aidata.state.ToLower() == "wander") {
        AddWanderState(aidata);
      } else if (aidata.state.ToLower() == "wonder") {
        AddWanderState(aidata);
      } else if (aidata.state.ToLower() == "toeat") {
        AddToEatState(aidata);
      } else if (aidata.state.ToLower() == "revenge") {
        AddRevengeState(aidata);
      } else if (aidata.state.ToLower() == "pursuitpowerups") {
        AddPursuitPowerUpsState(aidata);
      } else if (aidata.state.ToLower() == "killbig") {
        AddKillBigState(aidata);
      } else if (aidata.state.ToLower() == "guard") {
        AddGuardState(aidata);
      } else if (aidata.state.ToLower() == "escape") {
        AddEscapeState(aidata);
      } else if (aidata.state.ToLower() == "competeeat") {
        AddCompeteEatState(aidata);
      } else if (aidata.state.ToLower() == "avoidance") {
        AddAvoidanceState(aidata);
      } else if (aidata.state.ToLower() == "attack") {
        AddAttackState(aidata);
      } else if (aidata.state.ToLower() == "assistattack") {
        AddAssistAttackState(aidata);
      } else if (aidata.state.ToLower() == "around") {
        AddAroundState(aidata);
      } else if (aidata.state.ToLower() == "approach") {
        AddApproachState(aidata);
      }

    }
  }

  /// <summary>
  /// Copies eight AIData fields into a new Wander state and adds it. The kill-big body ratio comes
  /// from revengeBodyRatio, the same field KillBig uses. Any setting not copied here keeps the
  /// state's own default.
  /// </summary>
  public void AddWanderState(AIData _aidata) {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetAITick(_aidata.aiTick);
    _fswander.SetHighSpeed(_aidata.highSpeed);
    _fswander.SetCompeteEatView(_aidata.competeView);
    _fswander.SetAvoidanceCheckRadius(_aidata.avoidanceRadius);
    _fswander.SetPowerUpSnakeView(_aidata.powerupView);
    _fswander.SetEscapeEnclosedDegree(_aidata.escapeEnclose);
    _fswander.SetKillBigBodyRatio(_aidata.revengeBodyRatio);
    _fswander.SetApproachDistance(_aidata.approachDistance);
    fsmSys.AddState(_fswander);
  }
  /// <summary>
  /// Takes the same eight fields as AddWanderState plus attackBodyRatio, which only ToEat receives
  /// from a record.
  /// </summary>
  public void AddToEatState(AIData _aidata) {
    FSMStateToEat _fswander = new FSMStateToEat(snakeHead);
    _fswander.SetAITick(_aidata.aiTick);
    _fswander.SetHighSpeed(_aidata.highSpeed);
    _fswander.SetCompeteEatView(_aidata.competeView);
    _fswander.SetAvoidanceCheckRadius(_aidata.avoidanceRadius);
    _fswander.SetPowerUpSnakeView(_aidata.powerupView);
    _fswander.SetEscapeEnclosedDegree(_aidata.escapeEnclose);
    _fswander.SetKillBigBodyRatio(_aidata.revengeBodyRatio);
    _fswander.SetApproachDistance(_aidata.approachDistance);
    _fswander.SetAttackBodyRatio(_aidata.attackBodyRatio);
    fsmSys.AddState(_fswander);
  }

  /// <summary>
  /// Revenge takes its give-up and recharge times from the revenge-prefixed fields, while Attack
  /// reads the attack-prefixed ones, so the two states can be tuned apart. It takes no view or
  /// speed settings.
  /// </summary>
  public void AddRevengeState(AIData _aidata) {
    FSMStateRevenge _fswander = new FSMStateRevenge(snakeHead);
    _fswander.SetAITick(_aidata.aiTick);
    _fswander.SetAvoidanceCheckRadius(_aidata.avoidanceRadius);
    _fswander.SetEscapeEnclosedDegree(_aidata.escapeEnclose);
    _fswander.SetGiveUpTime(_aidata.revengeGiveUp);
    _fswander.SetRechargeTime(_aidata.revengeRecharge);
    fsmSys.AddState(_fswander);
  }

  /// <summary>
  /// The give-up time comes from powerupGiveUp. powerupView is not passed to this state, although
  /// Wander, ToEat, CompeteEat, Attack and Approach receive it.
  /// </summary>
  public void AddPursuitPowerUpsState(AIData _aidata) {
    FSMStatePursuitPowerUps _fswander = new FSMStatePursuitPowerUps(snakeHead);
    _fswander.SetAITick(_aidata.aiTick);
    _fswander.SetPowerUpGiveUpTime(_aidata.powerupGiveUp);
    _fswander.SetAvoidanceCheckRadius(_aidata.avoidanceRadius);
    _fswander.SetEscapeEnclosedDegree(_aidata.escapeEnclose);
    fsmSys.AddState(_fswander);
  }

  /// <summary>
  /// Reuses revengeBodyRatio as the kill-big body ratio, so changing that field also changes the
  /// ratio that AddWanderState and AddToEatState pass.
  /// </summary>
  public void AddKillBigState(AIData _aidata) {
    FSMStateKillBig _fswander = new FSMStateKillBig(snakeHead);
    _fswander.SetAITick(_aidata.aiTick);
    _fswander.SetAvoidanceCheckRadius(_aidata.avoidanceRadius);
    _fswander.SetEscapeEnclosedDegree(_aidata.escapeEnclose);
    _fswander.SetKillBigBodyRatio(_aidata.revengeBodyRatio);
    fsmSys.AddState(_fswander);
  }


  /// <summary>
  /// Guard is configured with only the tick and the avoidance radius.
  /// </summary>
  public void AddGuardState(AIData _aidata) {
    FSMStateGuard _fswander = new FSMStateGuard(snakeHead);
    _fswander.SetAITick(_aidata.aiTick);
    _fswander.SetAvoidanceCheckRadius(_aidata.avoidanceRadius);
    fsmSys.AddState(_fswander);
  }
  /// <summary>
  /// Escape takes only the tick, the avoidance radius and the enclosed degree.
  /// </summary>
  public void AddEscapeState(AIData _aidata) {
    FSMStateEscape _fswander = new FSMStateEscape(snakeHead);
    _fswander.SetAITick(_aidata.aiTick);
    _fswander.SetAvoidanceCheckRadius(_aidata.avoidanceRadius);
    _fswander.SetEscapeEnclosedDegree(_aidata.escapeEnclose);
    fsmSys.AddState(_fswander);
  }
  /// <summary>
  /// CompeteEat is the only state built with isPlayer, the value Awake cached.
  /// </summary>
  public void AddCompeteEatState(AIData _aidata) {
    FSMStateCompeteEat _fswander = new FSMStateCompeteEat(snakeHead, isPlayer);
    _fswander.SetAITick(_aidata.aiTick);
    _fswander.SetCompeteEatView(_aidata.competeView);
    _fswander.SetAvoidanceCheckRadius(_aidata.avoidanceRadius);
    _fswander.SetPowerUpSnakeView(_aidata.powerupView);
    _fswander.SetEscapeEnclosedDegree(_aidata.escapeEnclose);
    fsmSys.AddState(_fswander);
  }

  /// <summary>
  /// The three fear settings are passed only to Avoidance. The other states built from records
  /// never see fearRadius, fearRadiusDelta or fearEnclose.
  /// </summary>
  public void AddAvoidanceState(AIData _aidata) {
    FSMStateAvoidance _fswander = new FSMStateAvoidance(snakeHead);
    _fswander.SetAITick(_aidata.aiTick);
    _fswander.SetHighSpeed(_aidata.highSpeed);
    _fswander.SetAvoidanceCheckRadius(_aidata.avoidanceRadius);
    _fswander.SetEscapeEnclosedDegree(_aidata.escapeEnclose);
    _fswander.SetFearRadius(_aidata.fearRadius);
    _fswander.SetFearRadiusDelta(_aidata.fearRadiusDelta);
    _fswander.SetFearEnclosedDegree(_aidata.fearEnclose);
    fsmSys.AddState(_fswander);
  }

  /// <summary>
  /// Built with the one-argument constructor, whereas every preset below passes 20f as a second
  /// argument. It takes its give-up, safe-distance and recharge values from the attack-prefixed
  /// fields, and it is the only state given attackOnlyPlayer.
  /// </summary>
  public void AddAttackState(AIData _aidata) {
    FSMStateAttack _fswander = new FSMStateAttack(snakeHead);
    _fswander.SetAITick(_aidata.aiTick);
    _fswander.SetGiveUpTime(_aidata.attackGiveUp);
    _fswander.SetSafeDistance(_aidata.attackSafeDistance);
    _fswander.SetCompeteEatView(_aidata.competeView);
    _fswander.SetAvoidanceCheckRadius(_aidata.avoidanceRadius);
    _fswander.SetPowerUpSnakeView(_aidata.powerupView);
    _fswander.SetRechargeTime(_aidata.attackRecharge);
    _fswander.SetOnlyPlayer(_aidata.attackOnlyPlayer);
    fsmSys.AddState(_fswander);
  }

  /// <summary>
  /// AssistAttack is given only the tick, the avoidance radius and the enclosed degree.
  /// </summary>
  public void AddAssistAttackState(AIData _aidata) {
    FSMStateAssistAttack _fswander = new FSMStateAssistAttack(snakeHead);
    _fswander.SetAITick(_aidata.aiTick);
    _fswander.SetAvoidanceCheckRadius(_aidata.avoidanceRadius);
    _fswander.SetEscapeEnclosedDegree(_aidata.escapeEnclose);
    fsmSys.AddState(_fswander);
  }
  /// <summary>
  /// Takes the tick, the speed and the radius from the record, then chooses the target point below.
  /// </summary>
  public void AddAroundState(AIData _aidata) {
    FSMStateAround _fswander = new FSMStateAround(snakeHead);
    _fswander.SetAITick(_aidata.aiTick);
    _fswander.SetHighSpeed(_aidata.highSpeed);
    _fswander.SetRadius(_aidata.aroundRadius);
    // Two exact vectors are treated as special. If aroundPoint equals either of them, the target
    // is a position from GameManager.GetRandomPosition instead; for example, aroundRadius 200
    // calls GetRandomPosition(250, 100). The random position is drawn once, when the state is
    // built.
    if (_aidata.aroundPoint == new Vector3(-10000, -10000, -10000)) {
      _fswander.SetTarget(GameManager.Instance.GetRandomPosition(_aidata.aroundRadius + 50, 100));
    } else if (_aidata.aroundPoint == new Vector3(-10002, -10002, -10002)) {
      _fswander.SetTarget(GameManager.Instance.GetRandomPosition(_aidata.aroundRadius + 50, 100));
    } else {
      // Any other aroundPoint is used as the target exactly as given.
      _fswander.SetTarget(_aidata.aroundPoint);
    }

    fsmSys.AddState(_fswander);
  }
  /// <summary>
  /// Approach takes the views, the avoidance radius, the enclosed degree and approachDistance. It
  /// is given no speed setting.
  /// </summary>
  public void AddApproachState(AIData _aidata) {
    FSMStateApproach _fswander = new FSMStateApproach(snakeHead);
    _fswander.SetAITick(_aidata.aiTick);
    _fswander.SetCompeteEatView(_aidata.competeView);
    _fswander.SetAvoidanceCheckRadius(_aidata.avoidanceRadius);
    _fswander.SetPowerUpSnakeView(_aidata.powerupView);
    _fswander.SetEscapeEnclosedDegree(_aidata.escapeEnclose);
    _fswander.SetApproachDistance(_aidata.approachDistance);
    fsmSys.AddState(_fswander);
  }

  /// <summary>
  /// 根据AI类型设置AI
  /// </summary>
  public void SetAIType(int _aiType) {
    // Clearing comes first, so a number with no case, such as 20 or 106, leaves the snake with an
    // empty machine rather than with its old states.
    ClearStates();
    // The numbers fall into five ranges: 0 to 19, 101 to 105, 111 to 116, 201 to 206 and 301 to
    // 305. Numbers in the gaps reach default and add nothing.
    switch (_aiType) {
      case 0:
        _SetAIType0();
        break;
      case 1:
        _SetAIType1();
        break;
      case 2:
        _SetAIType2();
        break;
      case 3:
        _SetAIType3();
        break;
      case 4:
        _SetAIType4();
        break;
      case 5:
        _SetAIType5();
        break;
      case 6:
        _SetAIType6();
        break;
      case 7:
        _SetAIType7();
        break;
      case 8:
        _SetAIType8();
        break;
      case 9:
        _SetAIType9();
        break;
      case 10:
        _SetAIType10();
        break;
      case 11:
        _SetAIType11();
        break;
      case 12:
        _SetAIType12();
        break;
      case 13:
        _SetAIType13();
        break;
      case 14:
        _SetAIType14();
        break;
      case 15:
        _SetAIType15();
        break;
      case 16:
        _SetAIType16();
        break;
      case 17:
        _SetAIType17();
        break;
      case 18:
        _SetAIType18();
        break;
      case 19:
        _SetAIType19();
        break;
      case 101:
        _SetAIType101();
        break;
      case 102:
        _SetAIType102();
        break;
      case 103:
        _SetAIType103();
        break;
      case 104:
        _SetAIType104();
        break;
      case 105:
        _SetAIType105();
        break;
      case 111:
        _SetAIType111();
        break;
      case 112:
        _SetAIType112();
        break;
      case 113:
        _SetAIType113();
        break;
      case 114:
        _SetAIType114();
        break;
      case 115:
        _SetAIType115();
        break;
      case 116:
        _SetAIType116();
        break;
      case 201:
        _SetAIType201();
        break;
      case 202:
        _SetAIType202();
        break;
      case 203:
        _SetAIType203();
        break;
      case 204:
        _SetAIType204();
        break;
      case 205:
        _SetAIType205();
        break;
      case 206:
        _SetAIType206();
        break;
      case 301:
        _SetAIType301();
        break;
      case 302:
        _SetAIType302();
        break;
      case 303:
        _SetAIType303();
        break;
      case 304:
        _SetAIType304();
        break;
      case 305:
        _SetAIType305();
        break;
      default:
        break;
    }
  }
  /// <summary>
  /// 普通：0-5
  /// 普通状态，游荡，找食物
  /// </summary>
  public void _SetAIType0() {
    // The _SetAIType methods are public but do not clear the machine themselves. Calling one
    // directly adds its states on top of any existing ones, so go through SetAIType to get a
    // replacement. Type 0 uses default Wander and ToEat plus an Avoidance state with radius 150.
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetAvoidanceCheckRadius(150);
    fsmSys.AddState(_fsAvoidance);
  }

  /// <summary>
  /// Builds exactly the same three states, with the same radius 150, as type 0.
  /// </summary>
  public void _SetAIType1() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetAvoidanceCheckRadius(150);
    fsmSys.AddState(_fsAvoidance);

  }

  public void _SetAIType2() {
    //普通状态，游荡，找食物
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    // Every state in type 2 gets avoidance radius 75. The three non-Avoidance states also get
    // compete-eat view 120.
    _fswander.SetAvoidanceCheckRadius(75);
    _fswander.SetCompeteEatView(120);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetAvoidanceCheckRadius(75);
    _fstoeat.SetCompeteEatView(120);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetAvoidanceCheckRadius(75);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    _fscompeteeat.SetAvoidanceCheckRadius(75);
    _fscompeteeat.SetCompeteEatView(120);
    fsmSys.AddState(_fscompeteeat);
  }

  public void _SetAIType3() {
    // The point passed in is taken from the head's position at the moment of this call, moved 80
    // units in negative x, and given z 0. A head at (300, 50, 7) gives (220, 50, 0). That point is
    // not recomputed when the snake moves later; the second value passed is 80.
    FSMStateAround _fsAround = new FSMStateAround(snakeHead, new Vector3(snakeHead.transform.position.x - 80, snakeHead.transform.position.y, 0), 80);
    fsmSys.AddState(_fsAround);
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    fsmSys.AddState(_fswander);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
  }

  public void _SetAIType4() {
    // Builds the same four states as type 2, with all of them left at their defaults.
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    fsmSys.AddState(_fscompeteeat);
  }

  public void _SetAIType5() {
    // Builds type 4's four states plus a default PursuitPowerUps state.
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    fsmSys.AddState(_fscompeteeat);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    fsmSys.AddState(_fspursuitpowerups);
  }

  public void _SetAIType6() {
    // Follows the same pattern as type 2 with radius 90 and view 100, and adds a PursuitPowerUps
    // state that is left unconfigured.
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetAvoidanceCheckRadius(90);
    _fswander.SetCompeteEatView(100);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetAvoidanceCheckRadius(90);
    _fstoeat.SetCompeteEatView(100);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetAvoidanceCheckRadius(90);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    _fscompeteeat.SetAvoidanceCheckRadius(90);
    _fscompeteeat.SetCompeteEatView(100);
    fsmSys.AddState(_fscompeteeat);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    fsmSys.AddState(_fspursuitpowerups);
  }

  public void _SetAIType7() {
    // Builds type 5's states plus Attack, Escape and Revenge, eight in all. Attack receives 20f as
    // its second constructor argument, the same value every preset here passes.
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    fsmSys.AddState(_fscompeteeat);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    fsmSys.AddState(_fspursuitpowerups);
    FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
    fsmSys.AddState(_fsattack);
    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    fsmSys.AddState(_fsescape);
    FSMStateRevenge _fsrevenge = new FSMStateRevenge(snakeHead);
    fsmSys.AddState(_fsrevenge);
  }

  public void _SetAIType8() {
    // Type 8 is the only preset that adds a Guard state, on top of the three basic states.
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
    FSMStateGuard _fsguard = new FSMStateGuard(snakeHead);
    fsmSys.AddState(_fsguard);
  }

  public void _SetAIType9() {
    // Types 9 to 18 each add only one Around state and nothing else, so those snakes get no
    // Avoidance or eating states. Each pair shares a point: 9 and 10 use (0,0,0), 11 and 12 use
    // (1000,1000,0), 13 and 14 use (-1000,-1000,0), 15 and 16 use (1000,-1000,0), and 17 and 18
    // use (-1000,1000,0). Odd types pass 200 and even types pass 350.
    FSMStateAround _fsAround = new FSMStateAround(snakeHead, new Vector3(0, 0, 0), 200);
    fsmSys.AddState(_fsAround);
  }

  public void _SetAIType10() {
    FSMStateAround _fsAround = new FSMStateAround(snakeHead, new Vector3(0, 0, 0), 350);
    fsmSys.AddState(_fsAround);
  }

  public void _SetAIType11() {
    FSMStateAround _fsAround = new FSMStateAround(snakeHead, new Vector3(1000, 1000, 0), 200);
    fsmSys.AddState(_fsAround);
  }

  public void _SetAIType12() {
    FSMStateAround _fsAround = new FSMStateAround(snakeHead, new Vector3(1000, 1000, 0), 350);
    fsmSys.AddState(_fsAround);
  }

  public void _SetAIType13() {
    FSMStateAround _fsAround = new FSMStateAround(snakeHead, new Vector3(-1000, -1000, 0), 200);
    fsmSys.AddState(_fsAround);
  }

  public void _SetAIType14() {
    FSMStateAround _fsAround = new FSMStateAround(snakeHead, new Vector3(-1000, -1000, 0), 350);
    fsmSys.AddState(_fsAround);
  }

  public void _SetAIType15() {
    FSMStateAround _fsAround = new FSMStateAround(snakeHead, new Vector3(1000, -1000, 0), 200);
    fsmSys.AddState(_fsAround);
  }

  public void _SetAIType16() {
    FSMStateAround _fsAround = new FSMStateAround(snakeHead, new Vector3(1000, -1000, 0), 350);
    fsmSys.AddState(_fsAround);
  }

  public void _SetAIType17() {
    FSMStateAround _fsAround = new FSMStateAround(snakeHead, new Vector3(-1000, 1000, 0), 200);
    fsmSys.AddState(_fsAround);
  }

  public void _SetAIType18() {
    FSMStateAround _fsAround = new FSMStateAround(snakeHead, new Vector3(-1000, 1000, 0), 350);
    fsmSys.AddState(_fsAround);
  }

  public void _SetAIType19() {
    //三国标准
    { //普通状态，游荡
      // Type 19 adds ten states, all left at their defaults apart from Attack's 20f. Only Guard,
      // KillBig and Around are missing. The brace blocks just scope each local variable.
      FSMStateWander _fswander = new FSMStateWander(snakeHead);
      fsmSys.AddState(_fswander);
    }
    {   //寻找食物
      FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
      fsmSys.AddState(_fstoeat);
    }
    {   //规避
      FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
      fsmSys.AddState(_fsAvoidance);
    }
    {   //聚蛇进食
      FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
      fsmSys.AddState(_fscompeteeat);
    }
    {   //追逐道具
      FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
      fsmSys.AddState(_fspursuitpowerups);
    }

    {   //攻击状态
      FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
      fsmSys.AddState(_fsattack);
    }
    {   //逃跑状态
      FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
      fsmSys.AddState(_fsescape);
    }
    {   //报仇状态
      FSMStateRevenge _fsrevenge = new FSMStateRevenge(snakeHead);
      fsmSys.AddState(_fsrevenge);
    }

    {   //靠近状态
      FSMStateApproach _fsApproach = new FSMStateApproach(snakeHead);
      fsmSys.AddState(_fsApproach);
    }

    {   //支援状态
      FSMStateAssistAttack _fsAssistAttack = new FSMStateAssistAttack(snakeHead);
      fsmSys.AddState(_fsAssistAttack);
    }
  }

  /// <summary>
  /// 新手101-105
  /// </summary>
  public void _SetAIType101() {
    // Type 101 adds only Wander and ToEat, with no Avoidance state.
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    fsmSys.AddState(_fstoeat);
  }

  public void _SetAIType102() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    // Avoidance radius 75 is set on all four states of type 102, but unlike type 2 no compete-eat
    // view is set.
    _fswander.SetAvoidanceCheckRadius(75);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetAvoidanceCheckRadius(75);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetAvoidanceCheckRadius(75);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    _fscompeteeat.SetAvoidanceCheckRadius(75);
    fsmSys.AddState(_fscompeteeat);
  }

  public void _SetAIType103() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    fsmSys.AddState(_fscompeteeat);

    // Type 103 builds the four default states of type 4 plus Attack, with no PursuitPowerUps
    // state.
    FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
    fsmSys.AddState(_fsattack);
  }

  public void _SetAIType104() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    // Type 104 matches type 4 except that ToEat is switched to high speed.
    _fstoeat.SetHighSpeed(true);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    fsmSys.AddState(_fscompeteeat);
  }

  public void _SetAIType105() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    // Type 105 goes one step beyond type 104 by also switching Wander to high speed.
    _fswander.SetHighSpeed(true);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    fsmSys.AddState(_fscompeteeat);
  }

  /// <summary>
  /// 老鸟111-116
  /// </summary>
  public void _SetAIType111() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetHighSpeed(true);
    // Type 111 sets enclosed degree 140 on all six of its states, and high speed on Wander and
    // ToEat only. It has no Attack or Revenge state.
    _fswander.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    _fstoeat.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fstoeat);



    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fsAvoidance);

    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    _fscompeteeat.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fscompeteeat);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    _fspursuitpowerups.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fspursuitpowerups);

    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    _fsescape.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fsescape);
  }

  public void _SetAIType112() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetHighSpeed(true);
    _fswander.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    _fstoeat.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    _fscompeteeat.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fscompeteeat);

    // Approach is the only state in type 112 that keeps its default enclosed degree. This type has
    // no PursuitPowerUps state.
    FSMStateApproach _fsApproach = new FSMStateApproach(snakeHead);
    fsmSys.AddState(_fsApproach);

    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    _fsescape.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fsescape);
  }

  public void _SetAIType113() {
    // Type 113 has the same eight states as type 7, with Wander and ToEat switched to high speed.
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetHighSpeed(true);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    fsmSys.AddState(_fscompeteeat);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    fsmSys.AddState(_fspursuitpowerups);
    FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
    fsmSys.AddState(_fsattack);
    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    fsmSys.AddState(_fsescape);
    FSMStateRevenge _fsrevenge = new FSMStateRevenge(snakeHead);
    fsmSys.AddState(_fsrevenge);
  }

  public void _SetAIType114() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetHighSpeed(true);
    _fswander.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    // Type 114 sets ToEat's attack body ratio to 1.4. The Attack state added next gets no setters,
    // and every other state gets enclosed degree 140.
    _fstoeat.SetAttackBodyRatio(1.4f);
    _fstoeat.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fstoeat);
    FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
    fsmSys.AddState(_fsattack);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    _fscompeteeat.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fscompeteeat);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    _fspursuitpowerups.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fspursuitpowerups);
    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    _fsescape.SetEscapeEnclosedDegree(140);
    fsmSys.AddState(_fsescape);
  }

  public void _SetAIType115() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetHighSpeed(true);
    // Type 115 uses 130 in place of type 114's 140 and a ratio of 1.2. It adds Revenge, Approach
    // and AssistAttack for ten states in all.
    _fswander.SetEscapeEnclosedDegree(130);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    _fstoeat.SetAttackBodyRatio(1.2f);
    _fstoeat.SetEscapeEnclosedDegree(130);
    fsmSys.AddState(_fstoeat);
    FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
    fsmSys.AddState(_fsattack);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetEscapeEnclosedDegree(130);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    _fscompeteeat.SetEscapeEnclosedDegree(130);
    fsmSys.AddState(_fscompeteeat);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    _fspursuitpowerups.SetEscapeEnclosedDegree(130);
    fsmSys.AddState(_fspursuitpowerups);
    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    _fsescape.SetEscapeEnclosedDegree(130);
    fsmSys.AddState(_fsescape);
    FSMStateRevenge _fsrevenge = new FSMStateRevenge(snakeHead);
    fsmSys.AddState(_fsrevenge);
    FSMStateApproach _fsapproach = new FSMStateApproach(snakeHead);
    fsmSys.AddState(_fsapproach);
    FSMStateAssistAttack _fsassist = new FSMStateAssistAttack(snakeHead);
    // AssistAttack in type 115 gets its own values, 50 and 300, rather than the 130 that the other
    // states share.
    _fsassist.SetAvoidanceCheckRadius(50);
    _fsassist.SetEscapeEnclosedDegree(300);
    fsmSys.AddState(_fsassist);
  }

  public void _SetAIType116() {
    // Type 116 builds the same states with the same settings, in the same order, as type 113.
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetHighSpeed(true);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    fsmSys.AddState(_fscompeteeat);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    fsmSys.AddState(_fspursuitpowerups);
    FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
    fsmSys.AddState(_fsattack);
    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    fsmSys.AddState(_fsescape);
    FSMStateRevenge _fsrevenge = new FSMStateRevenge(snakeHead);
    fsmSys.AddState(_fsrevenge);
  }

  /// <summary>
  /// 老萌201-206
  /// </summary>
  public void _SetAIType201() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    // High speed is set to false explicitly, so it no longer depends on the state's default. Type
    // 201 uses radius 70 on all four states and power-up view 500 on Wander and ToEat.
    _fswander.SetHighSpeed(false);
    _fswander.SetAvoidanceCheckRadius(70);
    _fswander.SetPowerUpSnakeView(500);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(false);
    _fstoeat.SetAvoidanceCheckRadius(70);
    _fstoeat.SetPowerUpSnakeView(500);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetAvoidanceCheckRadius(70);
    fsmSys.AddState(_fsAvoidance);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    _fspursuitpowerups.SetAvoidanceCheckRadius(70);
    // A power-up give-up time of 20 is the longest set by any preset. Types 203 to 206 use 3, 15,
    // 10 and 10.
    _fspursuitpowerups.SetPowerUpGiveUpTime(20);
    fsmSys.AddState(_fspursuitpowerups);
  }

  public void _SetAIType202() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetHighSpeed(false);
    _fswander.SetCompeteEatView(50);
    _fswander.SetAvoidanceCheckRadius(110);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(false);
    _fstoeat.SetCompeteEatView(50);
    _fstoeat.SetAvoidanceCheckRadius(110);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetAvoidanceCheckRadius(110);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    _fscompeteeat.SetCompeteEatView(50);
    // CompeteEat gets radius 190 while the other states of type 202 use 110. Compete-eat view 50
    // is set on the three non-Avoidance states.
    _fscompeteeat.SetAvoidanceCheckRadius(190);
    fsmSys.AddState(_fscompeteeat);
  }

  public void _SetAIType203() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    // Wander stays at normal speed while ToEat is switched to high speed. Type 203 shares radius
    // 110, view 70, power-up view 100 and enclosed degree 280 across most states, and its attack
    // body ratio is 2.2.
    _fswander.SetHighSpeed(false);
    _fswander.SetAvoidanceCheckRadius(110);
    _fswander.SetCompeteEatView(70);
    _fswander.SetPowerUpSnakeView(100);
    _fswander.SetEscapeEnclosedDegree(280);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    _fstoeat.SetAvoidanceCheckRadius(110);
    _fstoeat.SetCompeteEatView(70);
    _fstoeat.SetPowerUpSnakeView(100);
    _fstoeat.SetAttackBodyRatio(2.2f);
    _fstoeat.SetEscapeEnclosedDegree(280);
    fsmSys.AddState(_fstoeat);
    FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
    _fsattack.SetAvoidanceCheckRadius(110);
    _fsattack.SetCompeteEatView(70);
    _fsattack.SetPowerUpSnakeView(100);
    fsmSys.AddState(_fsattack);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetAvoidanceCheckRadius(110);
    _fsAvoidance.SetEscapeEnclosedDegree(280);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    // CompeteEat again gets radius 190, and Revenge is set lower, to 60.
    _fscompeteeat.SetAvoidanceCheckRadius(190);
    _fscompeteeat.SetCompeteEatView(70);
    _fscompeteeat.SetPowerUpSnakeView(100);
    _fscompeteeat.SetEscapeEnclosedDegree(280);
    fsmSys.AddState(_fscompeteeat);
    FSMStateRevenge _fsrevenge = new FSMStateRevenge(snakeHead);
    _fsrevenge.SetAvoidanceCheckRadius(60);
    _fsrevenge.SetEscapeEnclosedDegree(280);
    fsmSys.AddState(_fsrevenge);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    _fspursuitpowerups.SetAvoidanceCheckRadius(110);
    // With 3, this is the shortest power-up give-up time among the presets.
    _fspursuitpowerups.SetPowerUpGiveUpTime(3);
    _fspursuitpowerups.SetEscapeEnclosedDegree(280);
    fsmSys.AddState(_fspursuitpowerups);
    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    _fsescape.SetEscapeEnclosedDegree(280);
    fsmSys.AddState(_fsescape);
  }

  public void _SetAIType204() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetHighSpeed(false);
    // Type 204 has the same structure as type 203 with radius 120, view 130, power-up view 400,
    // enclosed degree 210 and ratio 1.4.
    _fswander.SetAvoidanceCheckRadius(120);
    _fswander.SetCompeteEatView(130);
    _fswander.SetPowerUpSnakeView(400);
    _fswander.SetEscapeEnclosedDegree(210);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    _fstoeat.SetAvoidanceCheckRadius(120);
    _fstoeat.SetCompeteEatView(130);
    _fstoeat.SetPowerUpSnakeView(400);
    _fstoeat.SetAttackBodyRatio(1.4f);
    _fstoeat.SetEscapeEnclosedDegree(210);
    fsmSys.AddState(_fstoeat);
    FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
    _fsattack.SetAvoidanceCheckRadius(120);
    _fsattack.SetCompeteEatView(130);
    _fsattack.SetPowerUpSnakeView(400);
    fsmSys.AddState(_fsattack);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetAvoidanceCheckRadius(120);
    _fsAvoidance.SetEscapeEnclosedDegree(210);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    // In type 204, CompeteEat uses 110 and Revenge uses 50, both below the 120 the other states
    // share.
    _fscompeteeat.SetAvoidanceCheckRadius(110);
    _fscompeteeat.SetCompeteEatView(130);
    _fscompeteeat.SetPowerUpSnakeView(400);
    _fscompeteeat.SetEscapeEnclosedDegree(210);
    fsmSys.AddState(_fscompeteeat);
    FSMStateRevenge _fsrevenge = new FSMStateRevenge(snakeHead);
    _fsrevenge.SetAvoidanceCheckRadius(50);
    _fsrevenge.SetEscapeEnclosedDegree(210);
    fsmSys.AddState(_fsrevenge);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    _fspursuitpowerups.SetAvoidanceCheckRadius(120);
    _fspursuitpowerups.SetPowerUpGiveUpTime(15);
    _fspursuitpowerups.SetEscapeEnclosedDegree(210);
    fsmSys.AddState(_fspursuitpowerups);
    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    _fsescape.SetEscapeEnclosedDegree(210);
    fsmSys.AddState(_fsescape);
  }

  public void _SetAIType205() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    // Type 205 switches both Wander and ToEat to high speed. It uses radius 160, view 95, power-up
    // view 250, enclosed degree 135 and ratio 1.7. CompeteEat gets 150 and Revenge gets 40.
    _fswander.SetHighSpeed(true);
    _fswander.SetAvoidanceCheckRadius(160);
    _fswander.SetCompeteEatView(95);
    _fswander.SetPowerUpSnakeView(250);
    _fswander.SetEscapeEnclosedDegree(135);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    _fstoeat.SetAvoidanceCheckRadius(160);
    _fstoeat.SetCompeteEatView(95);
    _fstoeat.SetPowerUpSnakeView(250);
    _fstoeat.SetAttackBodyRatio(1.7f);
    _fstoeat.SetEscapeEnclosedDegree(135);
    fsmSys.AddState(_fstoeat);
    FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
    _fsattack.SetAvoidanceCheckRadius(160);
    _fsattack.SetCompeteEatView(95);
    _fsattack.SetPowerUpSnakeView(250);
    fsmSys.AddState(_fsattack);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetAvoidanceCheckRadius(160);
    _fsAvoidance.SetEscapeEnclosedDegree(135);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    _fscompeteeat.SetAvoidanceCheckRadius(150);
    _fscompeteeat.SetCompeteEatView(95);
    _fscompeteeat.SetPowerUpSnakeView(250);
    _fscompeteeat.SetEscapeEnclosedDegree(135);
    fsmSys.AddState(_fscompeteeat);
    FSMStateRevenge _fsrevenge = new FSMStateRevenge(snakeHead);
    _fsrevenge.SetAvoidanceCheckRadius(40);
    _fsrevenge.SetEscapeEnclosedDegree(135);
    fsmSys.AddState(_fsrevenge);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    _fspursuitpowerups.SetAvoidanceCheckRadius(160);
    _fspursuitpowerups.SetPowerUpGiveUpTime(10);
    _fspursuitpowerups.SetEscapeEnclosedDegree(135);
    fsmSys.AddState(_fspursuitpowerups);
    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    _fsescape.SetEscapeEnclosedDegree(135);
    fsmSys.AddState(_fsescape);

  }

  public void _SetAIType206() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    // Type 206 matches type 205 except for power-up view 550, high speed on Avoidance, and the
    // snake flag set below.
    _fswander.SetHighSpeed(true);
    _fswander.SetAvoidanceCheckRadius(160);
    _fswander.SetCompeteEatView(95);
    _fswander.SetPowerUpSnakeView(550);
    _fswander.SetEscapeEnclosedDegree(135);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    _fstoeat.SetAvoidanceCheckRadius(160);
    _fstoeat.SetCompeteEatView(95);
    _fstoeat.SetPowerUpSnakeView(550);
    _fstoeat.SetAttackBodyRatio(1.7f);
    _fstoeat.SetEscapeEnclosedDegree(135);
    fsmSys.AddState(_fstoeat);
    FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
    _fsattack.SetAvoidanceCheckRadius(160);
    _fsattack.SetCompeteEatView(95);
    _fsattack.SetPowerUpSnakeView(550);
    fsmSys.AddState(_fsattack);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    _fsAvoidance.SetAvoidanceCheckRadius(160);
    _fsAvoidance.SetEscapeEnclosedDegree(135);
    _fsAvoidance.SetHighSpeed(true);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    _fscompeteeat.SetAvoidanceCheckRadius(150);
    _fscompeteeat.SetCompeteEatView(95);
    _fscompeteeat.SetPowerUpSnakeView(550);
    _fscompeteeat.SetEscapeEnclosedDegree(135);
    fsmSys.AddState(_fscompeteeat);
    FSMStateRevenge _fsrevenge = new FSMStateRevenge(snakeHead);
    _fsrevenge.SetAvoidanceCheckRadius(40);
    _fsrevenge.SetEscapeEnclosedDegree(135);
    fsmSys.AddState(_fsrevenge);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    _fspursuitpowerups.SetAvoidanceCheckRadius(160);
    _fspursuitpowerups.SetPowerUpGiveUpTime(10);
    _fspursuitpowerups.SetEscapeEnclosedDegree(135);
    // This changes the SnakeHead itself rather than a state. Neither ClearStates nor any other
    // preset resets it, so it stays set after the snake is switched to another type.
    snakeHead.bEggFirst = true;
    fsmSys.AddState(_fspursuitpowerups);
    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    _fsescape.SetEscapeEnclosedDegree(135);
    fsmSys.AddState(_fsescape);

  }
  /// <summary>
  /// 枭雄301-305
  /// </summary>
  public void _SetAIType301() {
    // Type 301 has type 113's states without Attack: Wander and ToEat at high speed, and
    // everything else at defaults.
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetHighSpeed(true);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    fsmSys.AddState(_fscompeteeat);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    fsmSys.AddState(_fspursuitpowerups);
    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    fsmSys.AddState(_fsescape);
    FSMStateRevenge _fsrevenge = new FSMStateRevenge(snakeHead);
    fsmSys.AddState(_fsrevenge);
  }

  public void _SetAIType302() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetHighSpeed(true);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    // Type 302 has the same eight states as type 113, with ToEat's attack body ratio set to 1.3.
    // Here Attack is added before PursuitPowerUps.
    _fstoeat.SetAttackBodyRatio(1.3f);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    fsmSys.AddState(_fscompeteeat);
    FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
    fsmSys.AddState(_fsattack);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    fsmSys.AddState(_fspursuitpowerups);
    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    fsmSys.AddState(_fsescape);
    FSMStateRevenge _fsrevenge = new FSMStateRevenge(snakeHead);
    fsmSys.AddState(_fsrevenge);
  }

  public void _SetAIType303() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetHighSpeed(true);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    // Type 303 uses ratio 1.2 and adds Approach where type 302 adds Revenge.
    _fstoeat.SetAttackBodyRatio(1.2f);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    fsmSys.AddState(_fscompeteeat);
    FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
    fsmSys.AddState(_fsattack);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    fsmSys.AddState(_fspursuitpowerups);
    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    fsmSys.AddState(_fsescape);
    FSMStateApproach _fsapproach = new FSMStateApproach(snakeHead);
    fsmSys.AddState(_fsapproach);
  }

  public void _SetAIType304() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetHighSpeed(true);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    _fstoeat.SetAttackBodyRatio(1.2f);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    fsmSys.AddState(_fscompeteeat);
    FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
    fsmSys.AddState(_fsattack);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    fsmSys.AddState(_fspursuitpowerups);
    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    fsmSys.AddState(_fsescape);
    // Type 304 is type 303 with an AssistAttack state at radius 50 added, and Approach moved to
    // the end.
    FSMStateAssistAttack _fsassist = new FSMStateAssistAttack(snakeHead);
    _fsassist.SetAvoidanceCheckRadius(50);
    fsmSys.AddState(_fsassist);
    FSMStateApproach _fsApproach = new FSMStateApproach(snakeHead);
    fsmSys.AddState(_fsApproach);
  }

  public void _SetAIType305() {
    FSMStateWander _fswander = new FSMStateWander(snakeHead);
    _fswander.SetHighSpeed(true);
    // Approach distance 480 is set on Wander and ToEat, but type 305 adds no Approach state. In
    // its place it ends with a default KillBig, and it is the only preset to use KillBig.
    _fswander.SetApproachDistance(480);
    fsmSys.AddState(_fswander);
    FSMStateToEat _fstoeat = new FSMStateToEat(snakeHead);
    _fstoeat.SetHighSpeed(true);
    _fstoeat.SetAttackBodyRatio(1.2f);
    _fstoeat.SetApproachDistance(480);
    fsmSys.AddState(_fstoeat);
    FSMStateAvoidance _fsAvoidance = new FSMStateAvoidance(snakeHead);
    fsmSys.AddState(_fsAvoidance);
    FSMStateCompeteEat _fscompeteeat = new FSMStateCompeteEat(snakeHead, isPlayer);
    fsmSys.AddState(_fscompeteeat);
    FSMStateAttack _fsattack = new FSMStateAttack(snakeHead, 20f);
    fsmSys.AddState(_fsattack);
    FSMStatePursuitPowerUps _fspursuitpowerups = new FSMStatePursuitPowerUps(snakeHead);
    fsmSys.AddState(_fspursuitpowerups);
    FSMStateEscape _fsescape = new FSMStateEscape(snakeHead);
    fsmSys.AddState(_fsescape);
    FSMStateAssistAttack _fsassist = new FSMStateAssistAttack(snakeHead);
    _fsassist.SetAvoidanceCheckRadius(50);
    fsmSys.AddState(_fsassist);
    FSMStateKillBig _fskillbig = new FSMStateKillBig(snakeHead);
    fsmSys.AddState(_fskillbig);
  }
}
