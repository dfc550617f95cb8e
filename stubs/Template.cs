// Small working replacements for third-party scripts the game builds on, written from their
// callers here: iTween (ScaleTo) and the beat-'em-up fighting template (unit state, animator
// wrapper, movement, combat, enemy AI, input, enemy waves, camera follow, UI button, audio).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float delay, time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    static float Get(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    /// <summary>Scales target to x, y (and z) over time seconds after delay, on the engine's frames.</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        var s = target.transform.localScale;
        tween.from = s;
        tween.to = new Vector3(Get(args, "x", s.x), Get(args, "y", s.y), Get(args, "z", s.z));
        tween.delay = Get(args, "delay", 0);
        tween.time = Get(args, "time", 1);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
        if (elapsed < delay) return;
        transform.localScale = new Vector3(Mathf.Lerp(from.x, to.x, t), Mathf.Lerp(from.y, to.y, t), Mathf.Lerp(from.z, to.z, t));
        if (t >= 1) Destroy(this);
    }
}

public enum UNITSTATE { IDLE, WALK, ATTACK, DEFEND, HIT, STANDUP, DEATH, RUNTORING, DEADCOMBO1 }
public enum DIRECTION { Right, Left }
public enum RANGE { FARRANGE, MIDRANGE, ATTACKRANGE }
public enum INPUTACTION { NONE, PUNCH, KICK, DEFEND, DEADCOMBO1 }

public class UnitState : MonoBehaviour
{
    public UNITSTATE currentState = UNITSTATE.IDLE;
    public void SetState(UNITSTATE state) => currentState = state;
}

/// <summary>Hands animation parameters to the Animator beside it.</summary>
public class UnitAnimator : MonoBehaviour
{
    public DIRECTION currentDirection;
    Animator Animator => GetComponent<Animator>();
    public void SetAnimatorFloat(string name, float value) => Animator.SetFloat(name, value);
    public void SetAnimatorInt(string name, int value) => Animator.SetInteger(name, value);
    public void SetAnimatorTrigger(string name) => Animator.SetTrigger(name);
}

public class PlayerMovement : MonoBehaviour
{
    public DIRECTION currentDirection;
    public void SetDirection(DIRECTION dir) => currentDirection = dir;
}

public class PlayerCombat : MonoBehaviour
{
    public DIRECTION currentDirection;
    public INPUTACTION lastAction;

    public void TurnToDir(DIRECTION dir) => currentDirection = dir;

    /// <summary>Plays the attack the input asks for.</summary>
    public void OnCombatInput(INPUTACTION action)
    {
        lastAction = action;
        if (action == INPUTACTION.NONE) return;
        GetComponentInChildren<UnitAnimator>().SetAnimatorTrigger(action.ToString());
        Debug.Log(name + " plays " + action);
    }
}

public class EnemyAI : MonoBehaviour
{
    public bool enableAI = true;
    public float defendChance = 0.3f;
    public RANGE range = RANGE.FARRANGE;
    public UNITSTATE enemyState = UNITSTATE.IDLE;
    public UnitAnimator animator;
}

public static class InputManager
{
    /// <summary>Hands the action to the fighter's combat.</summary>
    public static void CombatInputEvent(INPUTACTION action)
    {
        foreach (var combat in UnityEngine.Object.FindObjectsOfType<PlayerCombat>()) combat.OnCombatInput(action);
    }
}

[Serializable]
public class EnemyWave
{
    public List<GameObject> EnemyList = new List<GameObject>();
}

/// <summary>
/// Once enabled, activates each wave's enemies as the wave before is cleared, and ends the fight
/// once: won when the last wave is cleared, lost when the fighter (tag Player) leaves the fight.
/// </summary>
public class EnemyWaveSystem : MonoBehaviour
{
    public delegate void OnInRing();
    public static event OnInRing inRingEvent;
    public delegate void OnFightEnd(bool won);
    public event OnFightEnd fightEndEvent;
    public EnemyWave[] EnemyWaves = new EnemyWave[0];
    public int currentWave = -1;
    GameObject player;
    bool ended;

    void Update()
    {
        if (ended) return;
        if (player == null) player = GameObject.FindGameObjectWithTag("Player");
        if (player != null && !player.activeInHierarchy) { EndFight(false); return; }
        if (currentWave >= 0 && EnemyWaves[currentWave].EnemyList.Any(e => e != null && e.activeSelf)) return;
        if (currentWave + 1 >= EnemyWaves.Length) { EndFight(true); return; }
        currentWave++;
        Debug.Log("Wave " + (currentWave + 1) + " starts");
        foreach (var e in EnemyWaves[currentWave].EnemyList) if (e != null) e.SetActive(true);
        if (currentWave == EnemyWaves.Length - 1) inRingEvent?.Invoke();
    }

    void EndFight(bool won)
    {
        ended = true;
        fightEndEvent?.Invoke(won);
    }
}

/// <summary>Follows the fighter (tag Player) between MinLeft and MaxRight while enabled.</summary>
public class CameraFollow : MonoBehaviour
{
    public float MaxRight, MinLeft;

    void Update()
    {
        var player = GameObject.FindGameObjectWithTag("Player");
        if (player == null) return;
        float x = Math.Max(MinLeft, Math.Min(MaxRight, player.transform.position.x));
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
    }
}

public class UIButton : MonoBehaviour
{
    public delegate void OnButtonClicked();
    public static event OnButtonClicked OnClicked;

    /// <summary>Raised when the button is pressed.</summary>
    public void Press() => OnClicked?.Invoke();
}

public static class GlobalAudioPlayer
{
    public static void PlaySFX(string name) => Debug.Log("Sound: " + name);
}

namespace BeatEmUpTemplate
{
    public class AudioPlayer : MonoBehaviour
    {
        public void playSFX(string name) => Debug.Log("Sound: " + name);
        public void playMusic(string name) => Debug.Log("Music: " + name);
    }
}
