/*
 * Data for one course: par and scene name per hole, copied into Settings by index, plus a lock
 * flag.
 */
using UnityEngine;

public class courseSettings : MonoBehaviour {
    public int[] coursePar;
    public string[] courseLevels;
    public bool levelLocked;
}
