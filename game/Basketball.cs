using UnityEngine;

public class Basketball : MonoBehaviour {
  private Rigidbody r;
  public float power;
	// Use this for initialization
	void Start(){
    r = GetComponent<Rigidbody> ();

  }
	
	// Update is called once per frame
	void Update () {
	  if(Input.GetKeyDown(KeyCode.F)){
      r.useGravity = true;
      r.AddForce(transform.forward * power);
    }
	}
	
}
