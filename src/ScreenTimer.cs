/*
 * A MonoBehaviour with empty Start and Update, adding no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenTimer : MonoBehaviour {


    void Start() {

    }

    void Update() {

    }


}
