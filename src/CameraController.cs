/*
 * Keeps the deadLine object under the character's x each frame and, after all Updates, moves the
 * main camera to follow the character.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    public Character character;
    public Transform deadLine;
    float cX, cY;
    
    bool isFinish = false;
    
    // Update is called once per frame
    void Update () {
	    deadLine.position = new Vector3(character.gameObject.transform.position.x, deadLine.position.y, deadLine.position.z);
    }

    void LateUpdate(){
	    UpdateCamera();
    }

    private void UpdateCamera(){

	    Vector3 cameraPosition = Camera.main.transform.position;
	    Vector3 characterPosition = character.getPosition();
	    // If the character is more than 1.5 left of the camera, nothing moves, so the camera does
	    // not follow backward.
	    if(cameraPosition.x - 1.5f > characterPosition.x){
		    return;
	    }

	    if(characterPosition.x <= -1.5f){
		    cX = 0;
	    }else{
		    // The camera leads the character by 1.5 and stops at x 314.8; at character x -1.5 or
		    // less it sits at 0.
		    cX = characterPosition.x + 1.5f;
		    if(cX >= 314.8f){
			    cX = 314.8f;
		    }
	    }
	    if(character.isGrounded){
		    // Only while grounded, cY moves toward character y + 1.69 at one unit per second,
		    // ignoring gaps under 0.1 and never going below 0.
		    if(cY < (characterPosition.y + 1.69f) && Mathf.Abs((characterPosition.y + 1.69f) - cY) >= 0.1f){
			    cY += Time.deltaTime;
			    if(cY >= characterPosition.y + 1.69f){
				    cY = characterPosition.y + 1.69f;
			    }
		    }else if(Mathf.Abs((characterPosition.y + 1.69f) - cY) >= 0.1f){
			    cY -= Time.deltaTime;
			    if(cY <= 0){
				    cY = 0;
			    }
		    }

	    }

	    Camera.main.transform.position =new Vector3(cX, cY, cameraPosition.z);
    }
}
