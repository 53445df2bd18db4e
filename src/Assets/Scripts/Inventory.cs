/*
 * Unity component whose Start and Update hooks are empty.
 */
using UnityEngine;


public class Inventory : MonoBehaviour {

    private void Start() {
    }

    private void Update() {
    }
}
