// Stand-in for the waypoint mover hoMove of a third-party path asset: while enabled it moves its
// object through its waypoints in order at its speed, and stops at the last one.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public Transform[] waypoints;
    public float speed = 5f;
    int next;
    bool stopped;

    void Update()
    {
        if (stopped) return;
        transform.position = Vector3.MoveTowards(transform.position, waypoints[next].position, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, waypoints[next].position) > 0f) return;
        if (next == waypoints.Length - 1) stopped = true;
        else next++;
    }

    /// <summary>Sets a stopped move going again.</summary>
    public void Resume()
    {
        stopped = false;
    }
}
