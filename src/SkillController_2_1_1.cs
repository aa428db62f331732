/*
 * Runs a drag-and-drop targeted skill. The object follows the held pointer, and its ring is tinted
 * by whether it sits inside a placement zone between the two bases. A valid release turns on a
 * DetectEnemyInRange detector and charges fPK. After 0.2 s, DisplaySkill spawns effects over each
 * enemy the detector collected, or at fixed ring points if it found none. At 0.3 s, Disable turns
 * the skill off and empties the detector's list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillController_2_1_1 : MonoBehaviour {
    public GameObject effect, Detector, imgRing;
    /// <summary>
    /// effect_1 is declared but no method here reads or writes it.
    /// </summary>
    GameObject effect_1;
    Transform allyBase, enemyBase;
    [SerializeField]
    private float pkuse;
    private bool isLanded;

    /// <summary>
    /// Pool of effect instances. Inactive entries are reused for enemy targets before new ones are
    /// created.
    /// </summary>
    List<GameObject> lstSkillDisplay = new List<GameObject>();
    private Transform thisGameObjectTransform;
    private SpriteRenderer imgRingRenderer;

    void Awake()
    {
        allyBase = GameObject.Find("BG_1").transform;
        enemyBase = GameObject.Find("BG_2").transform;
        thisGameObjectTransform = this.transform;
        this.imgRingRenderer = this.imgRing.GetComponent<SpriteRenderer>();
    }
    /// <summary>
    /// Clears the detector's enemy list on each activation, so a new cast never starts with targets
    /// left from the previous one.
    /// </summary>
    void OnEnable()
    {
        this.isLanded = false;
        this.Detector.SetActive(false);
        this.Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Clear();
    }
	
	void Update () {

        if (!isLanded)
        {
            if (Input.GetMouseButton(0))
            {
                Vector3 pos = this.thisGameObjectTransform.position;
                pos.x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
                pos.y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
                this.thisGameObjectTransform.position = pos;
                // Zone: y from -1.74 to 1.43, and x from 1.3 past the ally base to 1.9 short of
                // the enemy base.
                if ((this.thisGameObjectTransform.position.y >= -1.74f) && (this.thisGameObjectTransform.position.y <= 1.43f) && (this.thisGameObjectTransform.position.x >= (this.allyBase.position.x + 1.3f)) && (this.thisGameObjectTransform.position.x <= (this.enemyBase.position.x - 1.9f)))
                {
                    this.imgRingRenderer.color = new Color(255, 255, 255);
                }
                else
                {
                    this.imgRingRenderer.color = new Color(255, 0, 0);
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                // Cleared on both valid and cancelled drops.
                GamePlayManager.instance.isTouch = false;
                if ((this.thisGameObjectTransform.position.y >= -1.74f) && (this.thisGameObjectTransform.position.y <= 1.43f) && (this.thisGameObjectTransform.position.x >= (this.allyBase.position.x + 1.3f)) && (this.thisGameObjectTransform.position.x <= (this.enemyBase.position.x - 1.9f)))
                {
                    this.isLanded = true;
                    this.Detector.SetActive(true);
                    GamePlayManager.instance.curBlackSkill.SetActive(true);
                    if (!GamePlayManager.instance.useSkill)
                    {
                        GamePlayManager.instance.useSkill = true;
                    }
                    GamePlayManager.instance.fPK -= pkuse;               
                    // DisplaySkill at 0.2 s runs before Disable at 0.3 s. The detector therefore
                    // has time to fill its list before it is read, and the list is emptied only
                    // afterwards.
                    Invoke("Disable", 0.3f);
                    Invoke("DisplaySkill", 0.2f);
                }
                else
                {
                    this.gameObject.SetActive(false);
                } 
            }       
        }
        
	}
    /// <summary>
    /// Uses the detector's current list to place one effect per enemy. Each effect sits at the
    /// enemy's position shifted by (-0.2, +0.3), with z set to 0.
    /// </summary>
    void DisplaySkill()
    {
        if (this.Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Count > 0)
        {
            for (int i = 0; i < this.Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Count; i++)
            {
                bool reused = false;
                for (int j = 0; j < this.lstSkillDisplay.Count; j++)
                {
                    // Takes the first pooled effect that is inactive in the hierarchy. Active ones
                    // are still playing and are skipped.
                    if (!this.lstSkillDisplay[j].activeInHierarchy)
                    {
                        this.lstSkillDisplay[j].transform.position = new Vector3(this.Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange[i].transform.position.x - 0.2f, this.Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange[i].transform.position.y + 0.3f);
                        this.lstSkillDisplay[j].SetActive(true);
                        reused = true;
                        break;
                    }
                }
                if (!reused)
                {
                    GameObject skillDisplay = (GameObject)Instantiate(this.effect, new Vector3(this.Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange[i].transform.position.x - 0.2f, this.Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange[i].transform.position.y + 0.3f), Quaternion.identity);
                    this.lstSkillDisplay.Add(skillDisplay);
                }
            }
        }
        else
        {
            // With no enemies in range, it creates one new effect at every ring point without
            // checking the pool. Each one is still added to the list so later casts can reuse it.
            for (int k = 0; k < this.Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill.Length; k++)
            {
                GameObject ringDisplay = (GameObject)Instantiate(this.effect, new Vector3(this.Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill[k].transform.position.x, this.Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill[k].transform.position.y), Quaternion.identity);
                this.lstSkillDisplay.Add(ringDisplay);
            }
            
        }
    }
    /// <summary>
    /// Hides the skill, then empties the detector's list so stale enemies are not read next time.
    /// </summary>
    void Disable()
    {
        this.gameObject.SetActive(false);
        this.Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Clear();
    }
}
