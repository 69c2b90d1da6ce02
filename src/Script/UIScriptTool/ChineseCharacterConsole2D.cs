using UnityEngine;

public class ChineseCharacterConsole2D : MonoBehaviour {
    
}
