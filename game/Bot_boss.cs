/*
 * Runs a boss enemy as a small per-frame state machine. Update checks health each frame and, once
 * HP is zero or below, plays the die animation and moves to state 7, which has no routine. States
 * 0 and 1 alternate: chasing steers a NavMeshAgent toward the Player-tagged object until within 7
 * units, then attacking turns in place, spawns DamageCollision once and returns to chasing.
 * SetTask resets the timer and both flags on every state change.
 */
using UnityEngine;

public class Bot_boss : MonoBehaviour
{
		GameObject[] BossList;
		private GameObject[] WayList;
		private GameObject PlayerObj;
		private Vector3 TargetPos;
		private Animator m_anim;
		private EnemyHP hp;
		int m_TaskIndex = 0;

		float m_TaskCount = 0.0f;
		bool m_TaskFlag = false;
		bool m_TaskFlag2 = false;
		int bufHP = 2000;

		public GameObject DamageCollision;
		private NavMeshAgent nav;
		float m_GameCount = 0.0f;
		void SetTask (int no)
		{
				m_TaskFlag = false;
				m_TaskFlag2 = false;
				m_TaskIndex = no;
				m_TaskCount = 0.0f;
		}

		void OnDestroy ()
		{
		}

		void OnAttack ()
		{
				GameObject damageArea = Instantiate (DamageCollision) as GameObject;
				ShotInit shot = damageArea.GetComponent<ShotInit> ();
				shot.SetObj (this);
				Vector3 pos = transform.position;
				// Lifts the damage area one unit and places it 6 units in front of the boss.
				pos.y++;
				damageArea.transform.position = pos + transform.forward * 6;
		}

		void Start ()
		{
				m_anim = GetComponentInChildren<Animator> ();
				PlayerObj = GameObject.FindGameObjectWithTag ("Player");
				WayList = GameObject.FindGameObjectsWithTag ("Waypoint");
				m_anim.SetBool ("die", false);
				hp = GetComponent<EnemyHP> ();
				nav = GetComponent<NavMeshAgent> ();
				BossList = GameObject.FindGameObjectsWithTag ("Bosspoint");
				// Needs at least five Bosspoint-tagged objects; the boss starts above the one at
				// index 4, at height 100.
				Vector3 pos = BossList [4].transform.position;
				pos.y = 100.0f;
				transform.position = pos;
				SetTask (0);

		}




		void Task_Player ()
		{
				m_anim.SetBool ("walk", true);
				TargetPos = PlayerObj.transform.position;
				// auto move
				nav.enabled = true;
				nav.SetDestination (PlayerObj.transform.position);

				float dist = Vector3.Distance (PlayerObj.transform.position, transform.position);

				m_TaskCount += Time.deltaTime;
				if (dist < 7.0f) {
						m_anim.SetBool ("walk", false);
						m_anim.SetBool ("attack", true);
						SetTask (1);
				}
		}

		void Task_Attack ()
		{
				m_anim.SetBool ("attack", true);
				TargetPos = PlayerObj.transform.position;

				nav.enabled = false;
				Vector3 target = Quaternion.LookRotation (TargetPos - transform.position).eulerAngles;
		

				// Zeroing pitch and roll makes the boss turn only around the vertical axis.
				target.x = 0;
				target.z = 0;

				// Each frame covers only a fraction of the remaining angle, so the turn eases in.
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (target), Time.deltaTime * 0.5f);
		

				m_TaskCount += Time.deltaTime;
				// The flag makes the attack spawn once, after 0.3 seconds, even though this runs
				// every frame until 0.9 seconds.
				if (!m_TaskFlag) {

						if (m_TaskCount > 0.3f) {
								OnAttack ();
								m_TaskFlag = true;
						}
				}
				if (m_TaskCount > 0.9f) {
						m_anim.SetBool ("attack", false);
						SetTask (0);
				}
		}

		void Update ()
		{
				// Checking for state 7 first makes the death setup run only once.
				if (m_TaskIndex != 7 && hp.GetHP () <= 0) {
						m_anim.SetBool ("walk", false);
						m_anim.SetBool ("attack", false);
						m_anim.SetBool ("die", true);
						nav.enabled = false;
						SetTask (7);
				}
				switch (m_TaskIndex) {
				case 0:
						Task_Player ();
						break;
				case 1:
						Task_Attack ();
						break;
				}
				bufHP = hp.GetHP ();
		}
		
}
