/*
 * Runs the player's finishing combo. A UI button click picks an enemy within 8 units, turns off
 * every enemy's AI and starts the combo half a second later. Update then moves the player to the
 * target, raises the DEADCOMBO1 input and schedules a reset. That reset revives the enemies two
 * seconds later and refills the combo bar before the button works again. A ring event separately
 * sends the player toward the object tagged POS after two seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerDeadlyCombats : MonoBehaviour 
{
	public GameObject CapsuleLeft,CapsuleRight;

	private string targetEnemyName = string.Empty;
	private Vector3 direction = Vector3.zero;
	/// <summary>
	/// Stop distance for the approach in Update; once the player is closer than this, the combo
	/// fires.
	/// </summary>
	private float MinDist = 0.66f;
	private float MoveSpeed = 5;
	private UnitAnimator animator;
	private UIManager uimanager ;
	private PlayerMovement playermovement;
	private Rigidbody rb;
	public GameObject tempTarget;
	public GameObject ringTarget;
	/// <summary>
	/// Set by delayAndStartDeadCombo and cleared by waitAndResetToIdle; while true, Update drives
	/// the approach.
	/// </summary>
	public bool playerDeadlyCombat;
	private PlayerCombat playercombat;
    private bool yes = true;

    public bool inRing;

    public GameObject child;
    private Vector3 rotationVector;

    private HumanTag boss;
   
    private void OnEnable()
    {
        GenericSingletonClass<UIManager>.Instance.DeadCombat1Btn.SetActive(true);
        // Each subscription is removed in OnDisable, so repeated enables add no extra handlers.
        UIButton.OnClicked += checkForNearestEnemy;
        EnemyWaveSystem.inRingEvent += EnableRingMode;
        // The capsules are looked up by name on the first enable, while they are still active, so
        // the scene must contain objects with exactly these names. They are hidden until a combo
        // starts.
        if (CapsuleLeft == null)
        {
            CapsuleLeft = GameObject.Find("Capsule left");
            CapsuleRight = GameObject.Find("Capsule right");
        }
        CapsuleLeft.SetActive(false);
        CapsuleRight.SetActive(false);
    }

    private void OnDisable()
    {
        UIButton.OnClicked -= checkForNearestEnemy;
        EnemyWaveSystem.inRingEvent -= EnableRingMode;
    }

   

    void EnableRingMode()
    {
        Invoke("waitAndClamp", 2f);
    }

    void waitAndClamp()
    {
        ringTarget = GameObject.FindGameObjectWithTag("POS");
        this.GetComponent<UnitState>().SetState(UNITSTATE.RUNTORING);
        inRing = true;
        // A trigger collider no longer blocks the player, and OnTriggerEnter then sets the Entry
        // animator value.
        GameObject.FindGameObjectWithTag("EnterRingWall").GetComponent<BoxCollider>().isTrigger = true;
        animator.SetAnimatorFloat("DeadCombo0", 1);
    }

	private void checkForNearestEnemy()
    {
        // Enemies are taken in FindObjectsOfType order and the first within 8 units wins, not the
        // nearest. Each out-of-range enemy visited first restores IDLE and the controls, so with
        // none in range the controls end up usable.
        foreach (HumanTag enemy in GameObject.FindObjectsOfType<HumanTag>())
		{
		    uimanager.DeadCombat1Btn.GetComponent<UnityEngine.UI.Button>().interactable = false;
			uimanager.CloseMenu ("TouchScreenControls");
			if(Vector3.Distance(enemy.transform.position,this.transform.position) < 8)
			{
				if(GetComponent<UnitState>().currentState != UNITSTATE.DEATH)
				{
					tempTarget = enemy.gameObject;

					tempTarget.GetComponent<EnemyAI>().enableAI = false;
					tempTarget.GetComponent<EnemyAI>().defendChance = 0;
					makeOtherEnemiesDisable(); 
					targetEnemyName = tempTarget.name;
					// Integer Random.Range excludes the top, so combatVariety is 1 to 7 and later
					// sets the CombatVariety animator int.
					GenericVariables.combatVariety = Random.Range(1,8);
					GetComponent<UnitState>().SetState(UNITSTATE.STANDUP);
                    animator.SetAnimatorTrigger("StandUp");
					// The target's animator runs at 2.2x through the half-second wait and is reset
					// to 1 in delayAndStartDeadCombo.
					tempTarget.GetComponentInChildren<Animator>().speed = 2.2f;
					Invoke("delayAndStartDeadCombo",0.5f);
				}
				break;
			}
		    GetComponent<UnitState>().SetState(UNITSTATE.IDLE);
		    uimanager.ShowMenuAfterCombats("TouchScreenControls");
		    uimanager.DeadCombat1Btn.GetComponent<UnityEngine.UI.Button>().interactable = true;
		}
	}
	

	private void delayAndStartDeadCombo(){
		tempTarget.GetComponentInChildren<Animator>().speed = 1f;
		GetComponent<UnitState>().SetState(UNITSTATE.DEADCOMBO1);
		animator.SetAnimatorFloat("DeadCombo0",1);
        animator.SetAnimatorInt("CombatVariety", GenericVariables.combatVariety);
		playerDeadlyCombat  = true;
		CapsuleLeft.SetActive(true);
		CapsuleRight.SetActive(true);
	}
	
	
	private void makeOtherEnemiesDisable(){
		foreach (HumanTag enemy in GameObject.FindObjectsOfType<HumanTag>()) 
		{
			// Every enemy, the target included, stays at attack range with AI off until
			// makeOtherEnemiesActiveAgain.
			enemy.GetComponent<EnemyAI>().range  = RANGE.ATTACKRANGE;
			enemy.GetComponent<EnemyAI>().enableAI = false;
		}
	}

	private void makeOtherEnemiesActiveAgain(){
		
		HumanTag[] enemyList =	GameObject.FindObjectsOfType<HumanTag>();
		uimanager.ShowMenuAfterCombats ("TouchScreenControls");

        foreach (HumanTag enemy in enemyList)
		{
			enemy.GetComponent<EnemyAI>().enemyState = UNITSTATE.STANDUP;
			enemy.GetComponent<EnemyAI>().animator.SetAnimatorTrigger("StandUp");
			enemy.GetComponent<EnemyAI>().enableAI = true;
		}
		CapsuleLeft.SetActive(false);
		CapsuleRight.SetActive(false);
		// The combo button stays off until the cooldown coroutine has refilled the bar.
		StartCoroutine(DeadCombat1BtnActiveAgain());
	}
	
	IEnumerator comeActive(GameObject go){
		go.GetComponent<EnemyAI>().enableAI = false;
		yield return new WaitForSeconds(0.3f);
		go.GetComponent<EnemyAI>().enableAI = true;
	}

	IEnumerator DeadCombat1BtnActiveAgain(){
	
		uimanager.ComboAttackBar.GetComponentsInChildren<Image>()[1].fillAmount  = 0;
		
		do
		{	
			uimanager.DeadCombat1Btn.GetComponent<UnityEngine.UI.Button>().interactable = false;
			yield return new WaitForSeconds(1);
			// fillAmount is clamped to 1, so the twelfth one-second step (12 × 0.09 = 1.08) lands
			// on exactly 1 and ends the loop after about twelve seconds.
			uimanager.ComboAttackBar.GetComponentsInChildren<Image>()[1].fillAmount  += 0.09f;
		}
		while(uimanager.ComboAttackBar.GetComponentsInChildren<Image>()[1].fillAmount != 1);

		uimanager.DeadCombat1Btn.GetComponent<UnityEngine.UI.Button>().interactable = true;
	}



	void Start () 
	{
	    if (!animator)
	    {
	        animator = GetComponentInChildren<UnitAnimator>();
	    }
	    rb = GetComponent<Rigidbody>();
		uimanager= GenericSingletonClass <UIManager>.Instance;
		playermovement = GetComponent<PlayerMovement>();
		playercombat = GetComponent<PlayerCombat>();
	}
	
	
	void Update () 
	{
		if(playerDeadlyCombat)
		{
			// Example: at 5 units per second and 60 fps the player closes about 0.083 units per
			// frame until the gap is under 0.66.
			if(Vector3.Distance(tempTarget.transform.position,this.transform.position)>= MinDist)
			{
				Vector3 fromTarget = this.transform.position - tempTarget.transform.position;
				// fromTarget points away from the target, so its negation moves the player toward
				// it.
				rb.MovePosition (this.transform.position + -fromTarget.normalized * MoveSpeed * Time.deltaTime);
				if(transform.position.x > tempTarget.transform.position.x)
				{
					playercombat.TurnToDir(DIRECTION.Right);
					playermovement.SetDirection(DIRECTION.Right);
					animator.currentDirection = DIRECTION.Right;
					playercombat.currentDirection = DIRECTION.Right;
				}else
				{
					
					playercombat.TurnToDir(DIRECTION.Left);
					playermovement.SetDirection(DIRECTION.Left);
					animator.currentDirection = DIRECTION.Left;
					playercombat.currentDirection = DIRECTION.Left;
				}
			}
		    else
			{
                // Matching the target's z puts both fighters on one depth line before the combo
                // input.
                this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, tempTarget.transform.position.z);
				Invoke("waitAndDeadCombo",0f);
				// waitAndResetToIdle clears playerDeadlyCombat, ending this branch, and brings the
				// enemies back two seconds later.
				Invoke("waitAndResetToIdle", 0f);
			}
		}
	}

	/// <summary>
	/// Turns the touch controls and every enemy's AI back on and raises a NONE combat input.
	/// </summary>
	void EnableEnemy()
    {
        GenericSingletonClass<UIManager>.Instance.TouchControls.SetActive(true);
        foreach (HumanTag e in FindObjectsOfType<HumanTag>() )
		{
			e.gameObject.GetComponent<EnemyAI>().enableAI = true;
		}
		InputManager.CombatInputEvent(INPUTACTION.NONE);
	}

    void OnTriggerEnter(Collider other)
	{
		if(other.tag == "EnterRingWall")
		{
			animator.SetAnimatorInt("Entry",1);
		}
	}

	void waitAndDeadCombo()
	{
		GetComponent<UnitState>().SetState (UNITSTATE.IDLE);
        InputManager.CombatInputEvent(INPUTACTION.DEADCOMBO1);
	}

	void waitAndResetToIdle()
	{
		animator.SetAnimatorFloat("DeadCombo0",0);
		playerDeadlyCombat  = false;
		uimanager.ComboAttackBar.GetComponentsInChildren<Image>()[1].fillAmount = 0;
		Invoke("makeOtherEnemiesActiveAgain" ,2f);
	}

}
