using System.Collections.Generic;

using Enemies;

using UnityEngine;
/// <summary>
/// set arrow for enemies outside the screen
/// </summary>
public class ArrowIndicatorController : MonoBehaviour
{
    [HideInInspector]
    public EnemyIndicatorController enemyIndicatorController;
    [SerializeField] GameObject render;
    BaseEnemy enemy;
    [SerializeField] GameObject center;
    List<SpriteRenderer> listSpriteRenderer;

    void Awake()
    {
        listSpriteRenderer = new List<SpriteRenderer>();
        listSpriteRenderer.Add(render.GetComponent<SpriteRenderer>());
        listSpriteRenderer.Add(center.GetComponent<SpriteRenderer>());
    }

    /// <summary>
    /// Assigns the enemy this arrow points at; Update recycles the arrow once the enemy is seen or
    /// dies.
    /// </summary>
    public void FollowTarget(BaseEnemy enemy)
    {
        this.enemy = enemy;
    }

    //Set order layer of sprintRenderer
    private void SetSpriteOrderLayer(int layer)
    {
        for (int i = 0; i < listSpriteRenderer.Count; i++)
        {
            listSpriteRenderer[i].sortingOrder = layer;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The arrow stays only while the enemy is alive and off screen; otherwise it leaves the
        // followed list and returns to the pool.
        if (null != enemy && enemy.IsVisible == false && enemy.IsDead() == false)
        {
            ArrowRotateAroundCenter(enemy);

        }  
        else
        {
            enemyIndicatorController.listFollowingEnemies.Remove(enemy);
            render.SetActive(false);
            center.SetActive(false);
            gameObject.Recycle();
        }
        // The sibling index sets the sort order, so later arrows draw on top.
        SetSpriteOrderLayer(transform.GetSiblingIndex());
    }

    /// <summary>
    /// Rotating the arrow to the position of the enemy on the 2D XY plane
    /// </summary>
    private void ArrowRotateAroundCenter(BaseEnemy enemy)
    {

        Vector3 vector = enemy.transform.position - transform.position;
        // Projecting onto the parent's plane keeps the angle two dimensional whatever the depth.
        Vector3 project = Vector3.ProjectOnPlane(vector, transform.parent.forward);
        float angle = CalculateAngleBetweenProjectedVectorAndYAxis(project);
        transform.localEulerAngles = new Vector3(0, 0, angle);
        // The center is counter-rotated so it stays upright while the arrow turns.
        center.transform.localEulerAngles = new Vector3(0, 0, -angle);
        render.SetActive(true);
        center.SetActive(true);
    }

    /// <summary>
    /// Counting Angle to setup rotation angle for the arrow
    /// </summary>
    private float CalculateAngleBetweenProjectedVectorAndYAxis(Vector3 project)
    {
        // Acos of the normalized y gives 0 to 180 degrees from up; the sign is flipped for targets
        // on the right, so the arrow turns clockwise toward them.
        float dot = project.normalized.y;
        float radian = Mathf.Acos(dot);
        float angle = radian * Mathf.Rad2Deg;
        if (project.x > 0)
        {
            angle = -angle;
        }
        return angle;
    }
}
