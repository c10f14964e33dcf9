using UnityEngine;

/// <summary>
/// Spawns food at random whole-number positions between the border transforms, first after 3
/// seconds and then every 4. Update cancels the repeating spawn once foodCounter equals foodMax.
/// </summary>
public class SpawnJormungandFood : MonoBehaviour
{
    public GameObject jormungandrFood;

    public Transform borderTop;
    public Transform borderBottom;
    public Transform borderLeft;
    public Transform borderRight;
    [HideInInspector]
    public int foodCounter;
    public int foodMax = 10;

    void Start()
    {
        if (foodCounter <= foodMax)
        {
            InvokeRepeating("SpawnRandomFood", 3f, 4f);
        }
    }

    void Update()
    {
        if (foodCounter == foodMax)
        {
            CancelInvoke("SpawnRandomFood");
        }
    }

    void SpawnRandomFood ()
    {
        // Casting to int truncates toward zero, so a random 3.7 becomes 3 and -2.6 becomes -2.
        int x = (int)Random.Range (borderLeft.position.x, borderRight.position.x);

        int y = (int)Random.Range (borderBottom.position.y, borderTop.position.y);

        Instantiate (jormungandrFood, new Vector2 (x, y), Quaternion.identity);

        if (foodCounter <= foodMax)
        {
            foodCounter += 1;
        }
    }

}
