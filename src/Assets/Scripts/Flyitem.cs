/*
 * Empty component with no fields and no behavior.
 */
using UnityEngine;

public class Flyitem : MonoBehaviour
{
}
