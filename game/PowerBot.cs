/*
 * Runs an enemy as a timed state machine. Update dispatches on m_TaskIndex: 0 idles and faces the
 * player, 1 chases, 2 makes a melee hit and 3 fires projectiles. Each task advances m_TaskCount
 * (and m_TaskCount2 for shooting), sets the Animator bools, and calls SetTask to switch. SetTask
 * resets the timers and flags. Attack prefabs get this bot through ShotInit.SetObj, which PlayerHP
 * uses to read the damage and source position. The NavMeshAgent is enabled only while chasing or
 * meleeing.
 */
using UnityEngine;

public class PowerBot : MonoBehaviour
{
    Animation anim;
	
	/// <summary>
	/// Selects the task run by Update: 0 idle, 1 follow, 2 melee, 3 shoot.
	/// </summary>
	int m_TaskIndex;
	float m_TaskCount;
	float m_TaskCount2;
    bool m_AttackFlag;
    bool m_TaskFlag;
    public GameObject DamageCollision;
    public GameObject Shot;

    NavMeshAgent nav;  //メッシュエージェントコンポネートを代入する変数を用意する
    Animator m_animator;
    GameObject PlayerObj;
    EnemyHP hp;
	// Use this for initialization
	void Start ()
	{
        hp = GetComponent<EnemyHP>();
        m_animator = GetComponentInChildren<Animator>();
        m_animator.SetBool("walk", false);
        m_animator.SetBool("attack", false);
        m_animator.SetBool("shot", false);
        SetTask(0);
        PlayerObj = GameObject.FindGameObjectWithTag("Player");
		nav = GetComponent<NavMeshAgent>();        //メッシュエージェントコンポネートを取得する

        //領域外の場合
        RaycastHit hit;
        // Bitmask so the ray below hits only colliders on layer 13.
        int Mask = 1 << 13;
        //真上から突き刺す判定なのでy軸方向をしていする
        if (Physics.Raycast(this.transform.position, Vector3.down, out hit, 1000f, Mask))
        {
            Vector3 pos = this.transform.position;
            pos.y = hit.point.y;
            this.transform.position = pos;
        }
    }

    void Fire()
    {
        // Spawned 2 units up and 2 ahead, moving forward at 10 units per second.
        var shot = GameObject.Instantiate(Shot) as GameObject;
        ShotInit obj = shot.GetComponent<ShotInit>();
        obj.SetObj(this);
        Vector3 pos = this.transform.position;
        pos.y += 2;
        shot.transform.position = pos+ transform.forward * 2;
        shot.GetComponent<Rigidbody>().velocity = transform.forward * 10;
    }

    void OnAttack()
    {
        var shot = GameObject.Instantiate(DamageCollision) as GameObject;
        ShotInit obj = shot.GetComponent<ShotInit>();
        obj.SetObj(this);
        MoveFront(0.5f);
        // Hitbox sits 1 unit up and 2 units ahead of the bot.
        Vector3 pos = this.transform.position;
        pos.y += 1;
        shot.transform.position = pos;
        shot.transform.position = pos+ transform.forward * 2;
    }

    private void SetTask(int index)
    {
        // Every task starts with both timers at zero and both flags cleared.
        m_TaskCount2 = 0.0f;
        m_AttackFlag = false;
        m_TaskFlag = false;
        m_TaskIndex = index;
        m_TaskCount = 0.0f;
    }

  
    void MoveFront(float speed)
    {
        Vector3 vec = transform.forward;
        vec.Normalize();
        Vector3 pos = this.transform.position;
        // Moves only in x and z, so height is kept. Speed is in units per second.
        pos.x += vec.x * speed * Time.deltaTime;
        pos.z += vec.z * speed * Time.deltaTime;
        this.transform.position = pos;
    }

    void WayPlayer()
    {
        Vector3 target = PlayerObj.transform.position;
        Vector3 wayRotation = Quaternion.LookRotation(target - transform.position).eulerAngles;
        // Pitch and roll are removed so the bot only turns around y. The Slerp factor of deltaTime
        // times 2 turns it gradually.
        wayRotation.x = 0f;
        wayRotation.z = 0f;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(wayRotation), Time.deltaTime * 2f);

    }

    void Idle()
    {
        nav.enabled = false;
        m_animator.SetBool("walk", false);
        m_animator.SetBool("attack", false);
        m_animator.SetBool("shot", false);
        WayPlayer();

        m_TaskCount += Time.deltaTime;
        // After 2 s the task is chosen by distance: 4 units gives melee, 10 gives shooting, and 20
        // gives chasing.
        if (m_TaskCount > 2.0f)
        {
            SetTask(1);
            float dis = Vector3.Distance(PlayerObj.transform.position,transform.position);
            if (dis < 6.0f)
            {
                SetTask(2);
            }
            else if(dis < 16.0f)
            {
                SetTask(3);
            }
        }
    }

    void FollowingPlayer()
    {
        WayPlayer();
        m_animator.SetBool("walk", true);
        nav.enabled = true;
        nav.SetDestination(PlayerObj.transform.position);

        // Chasing continues until the player is within 16 units.
        float dis = Vector3.Distance(PlayerObj.transform.position, transform.position);
        if (dis < 6.0f)
        {
            SetTask(2);
        }
        else if (dis < 16.0f)
        {
            SetTask(3);
        }
    }

    void Attack()
    {
        nav.enabled = true;
        nav.SetDestination(PlayerObj.transform.position);
        m_animator.SetBool("walk", false);
        m_animator.SetBool("attack", true);
        m_animator.SetBool("shot", false);
        m_TaskCount += Time.deltaTime;
        // The flag limits the hit to one spawn at 0.2 s; the task returns to idle after 0.5 s.
        if (m_TaskCount > 0.2f)
        {
            if (!m_TaskFlag)
            {
                m_TaskFlag = true;
                OnAttack();
            }
        }
        if (m_TaskCount > 0.5f)
        {
            m_animator.SetBool("walk", false);
            m_animator.SetBool("attack", false);
            SetTask(0);
        }

    }

    void ShotTask()
    {
        nav.enabled = false;
        m_TaskCount += Time.deltaTime;
        m_TaskCount2 += Time.deltaTime;
        m_animator.SetBool("walk", false);
        m_animator.SetBool("attack", false);
        m_animator.SetBool("shot", true);
        // Over the 1 s task this fires near 0.4 s and 0.8 s, usually twice.
        if (m_TaskCount2 > 0.4f)
        {
            m_TaskCount2 = 0.0f;
            Fire();
        }
        if (m_TaskCount > 1.0f)
        {
            m_animator.SetBool("shot", false);
            m_animator.SetBool("attack", false);
            m_animator.SetBool("walk", false);
            m_animator.SetBool("attack", false);
            SetTask(0);
        }
    }

    // Update is called once per frame

	void Update ()
	{
        // Other index values do nothing.
        switch (m_TaskIndex)
        {
            case 0: Idle(); break;
            case 1: FollowingPlayer(); break;
            case 2: Attack(); break;
            case 3: ShotTask(); break;
        }


	}
}
