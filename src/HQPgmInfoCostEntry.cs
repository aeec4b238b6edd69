/*
 * Unity component exposing two UILabel fields that can be set in the Inspector.
 */
using UnityEngine;

public class HQPgmInfoCostEntry : MonoBehaviour {

    public UILabel LeftLabel;
    public UILabel RightLabel;
}
