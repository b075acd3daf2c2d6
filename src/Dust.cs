/*
 * On each 2D collision, passes the first contact's point, its normal and the other object to
 * CreateDust on the object named CharManager.
 */
using UnityEngine;
public class Dust : MonoBehaviour {
    void OnCollisionEnter2D(Collision2D collision)
    {
        Vector2 pos2D = collision.contacts[0].point;
        GameObject.Find("CharManager").GetComponent<CharManager>().CreateDust(pos2D, collision.contacts[0].normal, collision.gameObject);
    }
}
