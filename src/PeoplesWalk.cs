using UnityEngine;

/// <summary>
/// Walks back and forth along wayPoints, reversing the array at the last point.
/// </summary>
public class PeoplesWalk : MonoBehaviour
{
    public GameObject[] wayPoints;
    public int waypoint;
    private float startTime;

    public float smoothing = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        Check();
        
    }
    private void Check()
    {
        if (Vector3.Distance(transform.position, wayPoints[waypoint].transform.position) < 1.0f)//если дистанция между объектом и точкой в 1 метр, то мы переходим к следующей точке
        {

            if (waypoint < wayPoints.Length - 1) // двигаемся между точек (цель маршрута) смена точек
            {
                waypoint++;
            }
            else
            {
                // Reversing in place changes the order for every holder of this array reference.
                // Index 0 is then the point just reached, which is within 1 m and moves on next
                // frame.
                System.Array.Reverse(wayPoints);
                waypoint = 0;
            }
            startTime = Time.time;
        }
        Quaternion target = Quaternion.LookRotation(wayPoints[waypoint].transform.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * 3); // куда смотреть
        float dist = Vector3.Distance(gameObject.transform.position, wayPoints[waypoint].gameObject.transform.position);// двигаться до
        // This grows with time since the last waypoint and is used as a Lerp fraction of the
        // remaining distance, so the walker speeds up and Lerp clamps it at 1. For example, after
        // 4 s at smoothing 0.5 with 10 m left, it covers 0.2 of the gap per frame.
        float coveredDist = (Time.time - startTime) * smoothing;
        float fractDist = dist > 0 ? coveredDist / dist : 1f; // on the point itself there is nothing left to cover
        gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, wayPoints[waypoint].gameObject.transform.position, (fractDist)); //скорость движения
    }
}
