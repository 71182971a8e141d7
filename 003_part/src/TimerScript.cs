/*
 * Declares only a down-counting flag and a text mesh field.
 */
using UnityEngine;


public class TimerScript : MonoBehaviour
{
    private bool isDownTimer = false;
    private TextMesh textMesh;
}
