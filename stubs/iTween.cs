//Stand-in for the iTween plugin: each tween applies its end value at once.
using UnityEngine;

public static class iTween
{
    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        target.transform.localScale = scale;
    }
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        target.transform.position = position;
    }
    public static void MoveBy(GameObject target, Vector3 amount, float time)
    {
        Vector3 p = target.transform.position;
        target.transform.position = new Vector3(p.x + amount.x, p.y + amount.y, p.z + amount.z);
    }
}
