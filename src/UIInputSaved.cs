/*
 * Subclass of UIInput that adds no members and keeps its base behaviour.
 */
using UnityEngine;

public class UIInputSaved : UIInput {
}
