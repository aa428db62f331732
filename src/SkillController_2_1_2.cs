/*
 * Runs a drag-and-drop targeted skill with its own placement zone. A valid release turns on the
 * DetectEnemyInRange detector and charges fPK. After 0.2 s it shows effects on detected enemies or
 * at ring points, and at 0.3 s it clears the enemy list and deactivates itself. An invalid release
 * deactivates it immediately with no cost.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillController_2_1_2 : MonoBehaviour {
    public GameObject effect, Detector, imgRing;
    Transform allyBase, enemyBase;
    [SerializeField]
    private float pkuse;
    private bool isLanded;
    /// <summary>
    /// Effect pool: inactive entries are reused for enemy targets, and new instances are appended.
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
    /// Resets landing and hides the detector. The enemy list is cleared in Disable, not here.
    /// </summary>
    void OnEnable()
    {
        this.isLanded = false;
        this.Detector.SetActive(false);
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
                // Zone: y from -1.4 to 1.08, and x from 1.8 past the ally base to 2.9 short of the
                // enemy base. With the ally base at x = -8, the lowest allowed x is -6.2.
                if ((this.thisGameObjectTransform.position.y >= -1.4f) && (this.thisGameObjectTransform.position.y <= 1.08f) && (this.thisGameObjectTransform.position.x >= (this.allyBase.position.x + 1.8f)) && (this.thisGameObjectTransform.position.x <= (this.enemyBase.position.x - 2.9f)))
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
                // The touch flag resets on either outcome of the release.
                GamePlayManager.instance.isTouch = false;
                if ((this.thisGameObjectTransform.position.y >= -1.4f) && (this.thisGameObjectTransform.position.y <= 1.08f) && (this.thisGameObjectTransform.position.x >= (this.allyBase.position.x + 1.8f)) && (this.thisGameObjectTransform.position.x <= (this.enemyBase.position.x - 2.9f)))
                {
                    this.isLanded = true;
                    this.Detector.SetActive(true);
                    GamePlayManager.instance.curBlackSkill.SetActive(true);
                    if (!GamePlayManager.instance.useSkill)
                    {
                        GamePlayManager.instance.useSkill = true;
                    }
                    GamePlayManager.instance.fPK -= pkuse;               
                    // The display runs 0.1 s before Disable, so it still sees the enemies the
                    // detector gathered.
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
    /// Places one effect per detected enemy at its position offset by (-0.2, +0.3), with z at 0.
    /// Inactive pooled effects are reused first.
    /// </summary>
    void DisplaySkill() {
        if (this.Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Count > 0)
        {
            for (int i = 0; i < this.Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Count; i++)
            {
                bool reused = false;
                for (int j = 0; j < this.lstSkillDisplay.Count; j++)
                {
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
            // With no enemies, it instantiates a fresh effect at each ring point and adds it to
            // the pool.
            for (int k = 0; k < this.Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill.Length; k++)
            {
                GameObject ringDisplay = (GameObject)Instantiate(this.effect, new Vector3(this.Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill[k].transform.position.x, this.Detector.GetComponent<DetectEnemyInRange>().ringDisplaySkill[k].transform.position.y), Quaternion.identity);
                this.lstSkillDisplay.Add(ringDisplay);
            }

        }


    }
    /// <summary>
    /// Empties the detector's list before deactivating, so the next cast starts with no targets.
    /// </summary>
    void Disable()
    {
        this.Detector.GetComponent<DetectEnemyInRange>().lstEnemyInRange.Clear();
        this.gameObject.SetActive(false);
    }
}
