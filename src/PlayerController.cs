/*
 * Builds the selected car under this player object and drives it from on-screen controls. Start
 * spawns the car prefab chosen by the car index, binds its wheel meshes, and moves wheel
 * colliders, car trigger colliders and cameras to positions taken from per-car tables. SetButton
 * must run before driving starts; until then FixedUpdate returns at once. Each physics step reads
 * the brake/accel, gear and handle cursors, turns them into steering, motor and brake values for
 * every wheel pair, and syncs the wheel meshes to the colliders. Collisions count as crashes, with
 * a cool-down drained by driving speed.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private GearButton gearButton;
    private HandleButton handleButton;
    private BreakAccelButton breakAccelButton;

    /// <summary>
    /// Start fills entry 0 with the front wheel meshes and entry 1 with the rear ones, so at least
    /// two entries must exist.
    /// </summary>
    public List<WheelInfo> truck_Infos;

    public float maxMotorTorque = 150f;
    public float maxBreakTorque = 750f;
    /// <summary>
    /// The steering angle reaches this value when the handle is turned 540 degrees.
    /// </summary>
    private float maxSteeringAngle = 40.0f;

    /// <summary>
    /// Crash cool-down: set after a counted crash and lowered each physics step by the car's speed;
    /// further crashes are ignored until it reaches 0 or below.
    /// </summary>
    private float crashImmunDistance;

    private Material _material1;
    private Material _material2;

    public void Awake()
    {
    }

    public void Start()
    {
        //차량 객체 생성 및 추가
        string carObjectName = Consts.MetaInfo.playerCarList[MonoSingleton<MainManager>.Instance.GetCarIndex()];
        // The car index picks the prefab name, and the car is spawned as a child of this object's
        // first child.
        GameObject truckObject = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/InGame/Object/" + carObjectName), transform.GetChild (0));

        _material1 = Resources.Load<Material>("Materials/Cars_Mobile");
        _material2 = Resources.Load<Material>("Materials/Cars_Mobile_Break");

        //차량상세 컨트롤러 결정
        truck_Infos[0].leftWheelMesh = truckObject.transform.Find("Wheel_Front_L").gameObject;
        truck_Infos[0].rightWheelMesh = truckObject.transform.Find("Wheel_Front_R").gameObject;
        truck_Infos[1].leftWheelMesh = truckObject.transform.Find("Wheel_Rear_L").gameObject;
        truck_Infos[1].rightWheelMesh = truckObject.transform.Find("Wheel_Rear_R").gameObject;

        //차량에 따라 Wheel 위치 조정
        if (transform.GetChild (0).Find ("Wheel Colliders") != null) {
            GameObject tireObjects = transform.GetChild(0).Find("Wheel Colliders").gameObject;
            tireObjects.transform.Find ("Wheel_Front_L").transform.position = truckObject.transform.Find ("Wheel_Front_L").transform.position;
            tireObjects.transform.Find ("Wheel_Front_R").transform.position = truckObject.transform.Find ("Wheel_Front_R").transform.position;
            tireObjects.transform.Find ("Wheel_Rear_L").transform.position = truckObject.transform.Find ("Wheel_Rear_L").transform.position;
            tireObjects.transform.Find ("Wheel_Rear_R").transform.position = truckObject.transform.Find ("Wheel_Rear_R").transform.position;

        }

        //truck레이어 조정
        truckObject.layer = LayerMask.NameToLayer("Player");
        // Iterating a Transform only visits direct children, so deeper objects keep their own
        // layer.
        foreach (Transform pair in truckObject.transform)
        {
            pair.gameObject.layer = LayerMask.NameToLayer("Player");
        }
        //Car_Collider Position 차량에 따라 조정 
        if (transform.GetChild (0).Find ("Car_Collider") != null) {
            Transform parkAreaColliders = transform.GetChild (0).Find ("Car_Collider");
            for (int i = 0; i < parkAreaColliders.childCount; i++) {
                // Table is indexed by car index and collider child index, so it needs a column for
                // every child under "Car_Collider".
                parkAreaColliders.GetChild (i).transform.localPosition = Consts.MetaInfo.playerCarAreaList [MonoSingleton<MainManager>.Instance.GetCarIndex (), i];
            }
        }
        //CameraPosition 차량에 따라 조정
        if(transform.GetChild(0).Find("CameraRoot")!=null)
        {
            Transform cameraRoots = transform.GetChild(0).Find("CameraRoot");
            List<string> cameraObjects = new List<string>() { "LeftCamera", "RightCamera", "BackCamera" };
            for (int i = 0; i < cameraObjects.Count; i++)
            {
                // Each camera uses two columns, position at 2i and Euler angles at 2i+1;
                // BackCamera reads columns 4 and 5.
                cameraRoots.Find(cameraObjects[i]).localPosition = Consts.MetaInfo.playerCarCameraList[MonoSingleton<MainManager>.Instance.GetCarIndex(), i * 2];
                cameraRoots.Find(cameraObjects[i]).localEulerAngles = Consts.MetaInfo.playerCarCameraList[MonoSingleton<MainManager>.Instance.GetCarIndex(), i * 2 + 1];
            }
        }
        //무게중심 조정
        GetComponent<Rigidbody>().centerOfMass = Vector3.down;
    }

    /// <summary>
    /// Finds the three control buttons by name; FixedUpdate does nothing until this has been
    /// called.
    /// </summary>
    public void SetButton() {
        gearButton = GameObject.Find ("btnGear").GetComponent<GearButton> ();
        handleButton = GameObject.Find ("btnHand").GetComponent<HandleButton> ();
        breakAccelButton = GameObject.Find ("btnBreakAccel").GetComponent<BreakAccelButton> ();
    }

    //바퀴 시각화 함수
    public void VisualizeWheel(WheelInfo wheelPair)
    {
        Vector3 position;
        Quaternion rotation;
        // Copies each wheel collider's simulated world pose onto its mesh, so the meshes show
        // suspension and spin.
        wheelPair.leftWheel.GetWorldPose(out position, out rotation);
        wheelPair.leftWheelMesh.transform.position = position;
        wheelPair.leftWheelMesh.transform.rotation = rotation;
        wheelPair.rightWheel.GetWorldPose(out position, out rotation);
        wheelPair.rightWheelMesh.transform.position = position;
        wheelPair.rightWheelMesh.transform.rotation = rotation;
    }

    public void FixedUpdate()
    {
        if (gearButton == null)
            return;

        float breakMotorTorque = 0.0f;      //최종적으로 나오는 제동값
        
        bool isAccel = breakAccelButton.GetCursor() == 1;       //가속
        bool isBreak = breakAccelButton.GetCursor() == 2;       //브레이크
        int gear = gearButton.GetCursor();                      //기어
        // Handle angle is scaled so 540 gives the maximum and the sign is flipped: a handle angle
        // of 270 gives 270 * 40 / 540 * -1 = -20 degrees.
        float angle = handleButton.GetAngle() * maxSteeringAngle/ 540.0f * -1;          //핸들
        bool isReverse = gear == 2;         //후진인지 검사

        if (isBreak == true)
        {
            // The renderer at child 3 of the car root gets the brake material while braking and
            // the normal one otherwise.
            transform.GetChild(0).GetChild(3).GetComponent<Renderer>().material = _material2;
        }
        else
        {
            transform.GetChild(0).GetChild(3).GetComponent<Renderer>().material = _material1;
        }

        float maxMotorTorqueTarget;
        //엑셀 검사
        if (isBreak || gear == 3 || gear == 1)
        {
            breakMotorTorque = this.maxBreakTorque;
            maxMotorTorqueTarget = 0;
        }
        else if (isAccel)
        {
            maxMotorTorqueTarget = this.maxMotorTorque;
        }
        else
        {
            // With no pedal pressed the car still gets a tenth of the torque, 15 with the default
            // 150, so it creeps.
            maxMotorTorqueTarget = this.maxMotorTorque / 10;
        }
        //후진인지 검사
        if (isReverse)
        {
            // Gear cursor 2 negates the torque: accelerating gives -150, while braking stays 0.
            maxMotorTorqueTarget *= -1;
        }

        foreach (WheelInfo lf in truck_Infos)        //앞 2개 바퀴
        {
            if (lf.steering == true)
            {
                // Wheel pairs with reverseTurn steer opposite to the handle, e.g. 20 becomes -20.
                float steerAngle = ((!lf.reverseTurn) ? 1 : -1) * angle;
                lf.rightWheel.steerAngle = steerAngle;
                lf.leftWheel.steerAngle = steerAngle;
            }
            if (lf.motor == true)
            {
                lf.leftWheel.motorTorque = maxMotorTorqueTarget;
                lf.rightWheel.motorTorque = maxMotorTorqueTarget;
                // The handle is pulled back toward zero by an amount that grows with the car's
                // speed.
                handleButton.SetToZeroVelocity(lf.leftWheel.attachedRigidbody.velocity.magnitude * Consts.MetaInfo.toZeroHandleValue);
                if (crashImmunDistance > 0)
                {
                    // Raw speed is subtracted once per motor pair per step, not scaled by time, so
                    // two motor pairs drain the cool-down twice as fast.
                    crashImmunDistance -= lf.leftWheel.attachedRigidbody.velocity.magnitude;
                }
            }
            // Brake torque goes to every pair, steering or not, and is reset to 0 whenever no
            // brake condition holds.
            lf.leftWheel.brakeTorque = breakMotorTorque;
            lf.rightWheel.brakeTorque = breakMotorTorque;
            VisualizeWheel(lf);
        }
    }

    void OnTriggerEnter(Collider other){

	}

	void OnTriggerStay(Collider other){
    }

	void OnTriggerExit(Collider other){

	}

	void OnCollisionEnter(Collision collision){
        // Objects whose name contains "Object_Bump" never count as crashes.
        if(collision.gameObject.name.Contains("Object_Bump"))
        {
            return;
        }

        if (crashImmunDistance <= 0)
        {

            // Passes the first contact point to GameView, then restarts the cool-down.
            GameObject.Find("GameView").GetComponent<GameView>().AddCrashCount(collision.contacts[0].point);
            crashImmunDistance = Consts.MetaInfo.crashImmunDistance;
        }

	}

	void OnCollisionStay(Collision collision){
    }

	void OnCollisionExit(Collision collision){

	}

}
