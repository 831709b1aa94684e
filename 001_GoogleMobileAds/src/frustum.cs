using UnityEngine;

public class frustum : MonoBehaviour {

    Camera cam;
    Plane[] planes;

    void Start()
    {

        cam = Camera.main;
        planes = GeometryUtility.CalculateFrustumPlanes(cam);

        // Places the gameobjects
        // Left wall
        GameObject left = GameObject.Find("Left wall");
        // Position sets component to the fixed vector - for each X,Y,Z value separately by a float value 
        //         from normal (vector -> x,y,z) then x,y & z are multiplied by a planet specific => planes[0].distance;
        left.transform.position = -planes[0].normal * planes[0].distance;
        // Rotation = multipliziert mit an Axix ausgerichteter Rotation (Identiy Quaternion)
        // FromToRotation() Gibt Rotation zu rotieren von x zu y  
        left.transform.rotation = Quaternion.FromToRotation(Vector3.up, planes[0].normal);

        // Right wall
        GameObject right = GameObject.Find("Right wall");
        right.transform.position = -planes[1].normal * planes[1].distance;
        right.transform.rotation = Quaternion.FromToRotation(Vector3.up, planes[1].normal);
    }

}
