/*
 * Drives an enemy through a five-state loop held in m_TaskIndex. It idles facing the bonfire, and
 * once its HP changes it turns toward the player for two seconds. It then chases with the
 * NavMeshAgent, attacks within 6 units, and walks back to its ground-snapped start point when the
 * player is over 50 units away. Update runs the current state, then copies HP into bufHP so Idle
 * can spot damage since the previous frame. Every transition goes through SetTask, which resets
 * the timer and per-state flags.
 */
using UnityEngine;

public class Teddy : MonoBehaviour
{
    private Animation anim;
    private int m_TaskIndex;
    private float m_TaskCount;
    private bool m_AttackFlag ;
    private bool m_TaskFlag;

	public GameObject DamageCollision;

	private NavMeshAgent nav;
	private Animator m_animator;
	GameObject PlayerObj;
	GameObject CampObj;
	EnemyHP hp;
	int bufHP;
	Vector3 StartPos;
	//------------------------------
	// 初期化
	void Start()
	{
		hp = GetComponent<EnemyHP>();
		m_animator = GetComponentInChildren<Animator>();
		m_animator.SetBool("walk", false);
		m_animator.SetBool("damage", false);
		m_animator.SetBool("attack", false);
		PlayerObj = GameObject.FindGameObjectWithTag("Player");
		CampObj = GameObject.Find("modelBonfire");
		nav = GetComponent<NavMeshAgent>();
		bufHP = hp.GetHP();
		SetTask(1);
		{
			RaycastHit hit;
			// Only layer 13 is hit; the ray drops up to 1000 units straight down so the enemy sits
			// on the field surface before StartPos is recorded.
			const int layerMask = 1 << 13;		//フィールドとのレイ判定用
			if (Physics.Raycast(this.transform.position, Vector3.down, out hit, 1000f, layerMask))
			{
				Vector3 pos = this.transform.position;
				pos.y = hit.point.y;
				this.transform.position = pos;
			}
		}
		StartPos = this.transform.position;
	}
	void Update () 
	{
		switch (m_TaskIndex)
		{
		case 1:
			/*立っている状態*/
			{
				Idle();
			}
			break;
		case 2:
			{
				ViewPlayer();
			}
			break;
		case 3:
			{
				FollowingPlayer();
			}
			break;
		case 4:
			{
				Attack();
			}
			break;
		case 5:
			{
				FollowingCamp();
			}
			break;
		}
		// Refreshed after the state runs, so Idle always compares against the previous frame's HP.
		bufHP = hp.GetHP();
	}
	//------------------------------
	// 攻撃中の判定を出現
	void OnAttack()
	{
		GameObject obj = (GameObject)GameObject.Instantiate(DamageCollision);
		ShotInit shot = obj.GetComponent<ShotInit>();
		shot.SetObj(this);
		MoveFront(0.5f);
		// The hitbox is placed one unit above the enemy's feet, after a small forward nudge.
		Vector3 pos  = this.transform.position;
		pos.y++;
		obj.transform.position = pos;
	}
	//----------------------------------------------
	//----------------------------------------------
	/*タスクを変更する関数*/
	void SetTask(int index)
	{
		m_AttackFlag = false;
		m_TaskFlag = false;
		m_TaskIndex = index;
		m_TaskCount = 0.0f;
	}
	//----------------------------------------------
	//----------------------------------------------
	/*前へ進む移動*/
	void MoveFront(float speed)
	{
		Vector3 view = transform.forward;
		view.Normalize();
		Vector3 pos = this.transform.position;
		pos.x += view.x * speed * Time.deltaTime;
		pos.z += view.z * speed * Time.deltaTime;
		this.transform.position = pos;
	}
	//------------------------------
	// ターゲットに向かせる
	void WayTarget(Vector3 pos)
	{
		Vector3 angle = Quaternion.LookRotation( pos - this.transform.position ).eulerAngles ;
		// Pitch and roll are zeroed so the enemy only turns about the vertical axis; the Slerp
		// covers a 2 × deltaTime fraction of the gap each frame instead of snapping.
		angle.x = 0;
		angle.z = 0;
        
		//角度を適応する
		this.transform.rotation = Quaternion.Slerp( 
		    this.transform.rotation, 
		    Quaternion.Euler( angle ), 
		    Time.deltaTime * 2.0f );
	}
	//------------------------------
	// 待機状態
	void Idle()
	{
		m_animator.SetBool("walk", false);
		m_animator.SetBool("attack", false);
		
		nav.enabled = false;
		WayTarget(CampObj.transform.position);
		// ダメージを受けたら
		if (hp.GetHP() != bufHP)
		{
			SetTask(2);
		}
	}
	void ViewPlayer()
	{
		WayTarget(PlayerObj.transform.position);
		m_TaskCount += Time.deltaTime;
		if (m_TaskCount>2.0f)
		{
			SetTask(3);
		}
	}
	// プレイヤーを追跡
	void FollowingPlayer()
	{

		m_animator.SetBool("walk", true);
		float distance = Vector3.Distance(PlayerObj.transform.position, this.transform.position);
		// SetTask does not return here, so the agent still gets this frame's destination before
		// the attack state takes over.
		if (distance < 6.0f)
		{
			SetTask(4);
		}
		
		nav.enabled = true;
		nav.SetDestination(PlayerObj.transform.position);		
		m_TaskCount += Time.deltaTime;
		if (distance>50.0f)
		{
			SetTask(5);
		}
		
	}
	void Attack()
	{
		// The enemy keeps sliding forward at 1 unit per second for the whole attack.
		MoveFront(1.0f);
		m_animator.SetBool("walk", false);
		m_animator.SetBool("attack", true);
		m_TaskCount += Time.deltaTime;
		// m_TaskFlag makes the hitbox spawn once, at 0.8 s; at 1.4 s the enemy goes back to
		// chasing.
		if (m_TaskCount>0.8f&&m_TaskFlag == false)
		{
			m_TaskFlag = true;
			OnAttack();
		}
		if (m_TaskCount>1.4f)
		{
			m_animator.SetBool("walk", false);
			m_animator.SetBool("attack", false);
			SetTask(3);
		}
	}

	void FollowingCamp()
	{

		m_animator.SetBool("walk", true);

		nav.enabled = true;
		nav.SetDestination(StartPos);
		float distance = Vector3.Distance(StartPos, this.transform.position);
		// Within 6 units of StartPos it returns to idle, which turns the agent off again.
		if (distance < 6.0f)
		{
			SetTask(1);
		}
	}
}
