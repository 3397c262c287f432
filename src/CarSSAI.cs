using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(AudioSource))]

public class CarSSAI:MonoBehaviour
{
	[NonSerialized]
	public static float horvj;
	[NonSerialized]
	public static float vervj;
	[NonSerialized]
	public static bool jmpvj;
	[NonSerialized]
	public static bool knnazvj;
	[NonSerialized]
	public static bool knvervj;
	[NonSerialized]
	public static bool knjmpvj;

	/// <summary>
	/// Static, so every CarSSAI shares one damage value. It starts at 1, and once it drops below 0,
	/// FixedUpdate stops driving.
	/// </summary>
	[NonSerialized]
	public static float Health=1;

	public float bumberHit=0.05f;
	public float distanceVisible=100;
	public float maxCornerAccel=10.0f;      //  Maximum value of the corning acceleration multiplier
	public float maxBrakeAccel=10.0f;       //  Maximum value of the braking acceleration multiplier

	public float cogY;       //  y coordinate of the Center of Gravity
	
	public int minRPM=700;        //  minmal value of the engine RPM
	public int maxRPM=6000;       //  maximal value of the engine RPM
	public int maxTorque=400;     //  maximal value of the engine wheel torque
	public int shiftDownRPM=2500; //  RPM at which the car will shift to a lower gear
	public int shiftUpRPM=5500;   //  RPM at which the car will shift to a highter gear
	/// <summary>
	/// Index 0 is reverse, so its ratio is negative and the engine force points backward. Forward
	/// gears are 1 to Length-1, and gear indexes this array directly.
	/// </summary>
	public float[] gearRatios=new float[]{-2.66f,2.66f,1.78f,1.30f,1.00f}; // ratios of the gear
	public float finalDriveRatio=3.4f; // ration of the dirve traion

	public float handlingTendency=0.7f;  //   1.0 - The car has a tendency to overturn, 0.0 - no tendency to overturn

	public Transform wheelFR;        //  front right wheel of visual only
	public Transform wheelFL;        //  front left wheel of visual only
	public Transform wheelBR;        //  bottom right wheel of visual only
	public Transform wheelBL;        //  bottom left wheel of visual only

	public float suspensionDistance=0.3f; // suspension distance of all wheels
	public int  springs=1000;        // springs value of wheels
	public int  dampers=200;         // dampers valyue of wheels
	public float wheelRadius=0.45f;  // radius of wheels;

	public Transform groundDustEffect; //   ground dust particle effect

	protected bool queryUserInput=true;

	private float engineRPM=0.0f;      // current engine RPM
	private float steerVelo=0.0f;      // steering velocity
	protected float brake=0.0f;          // current brake applied
	protected float handbrake=0.0f;      // value of the handbrake applied
	protected float steer=0.0f;          // normalized steering angle [-1.0,1.0]
	protected float motor=0.0f;          // normalized throttle value [-1.0, 1.0]
	private float skidTime=0.0f;       // time of the skidding

	private bool onGround=false;      // flag of grounding
	private float cornerSlip=0.0f;     // slip during corning
	private float driveSlip=0.0f;      // slip during driving
	private float wheelRPM=0.0f;       // current wheelRPM
	private int gear=1;              // current gear 

	private Skidmarks skidmarks;  // skidmakts

	private WheelData[] wheels;// a list of wheel data

	private float wheelY;
	private float rev;


	public virtual AudioSource AudioSkidCreate (AudioClip clip) {
            GameObject obj = new GameObject("AudioSkid");
            obj.transform.parent=transform;
            obj.transform.position=obj.transform.parent.position;
            AudioSource source=(AudioSource)obj.AddComponent(typeof(AudioSource));
            source.clip=clip;
            source.volume=0.0f;
            source.loop = true;
            source.Play();
            return source;
        }

	// Getting status
	public virtual void GetStatus(GUIText gui){
		 gui.text="v="+String.Format("{0:f1} km/h\ngear= {1}\nrpm= {2:f0}",rigidbody.velocity.magnitude*3.6f,gear,engineRPM);
	}

	// Getting control strings
	public virtual void GetControlString(GUIText gui){
		 gui.text="Use arrow keys to control the jeep,\n"
	             +"space for handbrake.";
	}

	public virtual void SetEnableUserInput(System.Object enableInput){
		 queryUserInput=Convert.ToBoolean(enableInput);
	}

	private GameObject player; 
	private Transform playerTransform;
	public Transform waypointPosition;
	public AutoWayPoint curWayPoint;
	private AudioSource SkidAudioSource;
	private float pickNextWaypointDistance=20;
	// Use this for initialization
	public virtual void Start () {
		player=GameObject.FindWithTag("Player");
		playerTransform=player.transform;
		curWayPoint=AutoWayPoint.FindClosest(transform.position);
		SkidAudioSource=AudioSkidCreate(this.askid);

		wheels=new WheelData[4];
		for (int i=0;i<4;i++) wheels[i]=new WheelData();

		//  assign the assisting wheel object to wheel datas
		wheels [0].graphic=wheelFL;
		wheels [1].graphic=wheelFR;
		wheels [2].graphic=wheelBL;
		wheels [3].graphic=wheelBR;

		// adjust several parameters
		wheels [0].maxSteerAngle=30;
		wheels [1].maxSteerAngle=30;
		
		wheels [0].powered=true;
		wheels [1].powered=true;
		
		wheels [2].handbraked=true;
		wheels [3].handbraked=true;

		// make wheel colliders
		for (int t=0;t<wheels.Length;t++)
		{
			if (wheels [t].graphic==null)
				Debug.Log ("You need to assign all four wheels for the car script!");
			
			if (!wheels [t].graphic.transform.IsChildOf (transform))
				Debug.Log ("Wheels need to be children of the Object with the car script");
				
			wheels [t].originalRotation=wheels [t].graphic.localRotation;
			
			GameObject o=new GameObject("WheelCollider");
			
			o.transform.parent = transform;
			o.transform.position = wheels [t].graphic.position;
			wheels [t].coll=(WheelCollider)o.AddComponent(typeof(WheelCollider));
			wheels [t].coll.suspensionDistance=suspensionDistance; // adjust suspensionDistance

			JointSpring spring=wheels [t].coll.suspensionSpring;
			spring.spring=springs;       // adjust spring
			wheels [t].coll.suspensionSpring=spring;

			spring=wheels [t].coll.suspensionSpring;
			spring.damper=dampers;       // adjust dampers
			wheels [t].coll.suspensionSpring=spring;
			
			WheelFrictionCurve friction=wheels [t].coll.forwardFriction;
			friction.stiffness=0;  // set varius sttifness
			wheels [t].coll.forwardFriction=friction;

			friction=wheels [t].coll.sidewaysFriction;
			friction.stiffness=0;
			wheels [t].coll.sidewaysFriction=friction;
		   
			wheels [t].coll.radius=wheelRadius;
		}

		// adjust the moving range of wheels 
		wheelY= wheels[0].graphic.localPosition.y;

		// adjust the center of gravity
		Vector3 centerOfMass=rigidbody.centerOfMass;
		centerOfMass.y = cogY;
		rigidbody.centerOfMass=centerOfMass;

		skidmarks= (Skidmarks)FindObjectOfType( typeof(Skidmarks) );
		
		gear = 1;
	}


	//*******************************************
	// update wheels
	public virtual void UpdateWheels(){
		// Example: a full handbrake at 10 m/s gives a slip of 1.0, which is also the cap.
		float handBrakeSlip=handbrake*rigidbody.velocity.magnitude*0.1f;
		
		if (handBrakeSlip>1.0f) handBrakeSlip=1;

		float ave=0;

		onGround=false;
		// The skid sound follows the wheel that skids most.
		SkidAudioSource.volume= 0;
		foreach (WheelData t in wheels)
		{

			// At 300 wheel RPM and a 0.02 s step, the wheel graphic turns 36 degrees. rev reverses
			// the spin direction.
			t.rotation-=wheelRPM/60.0f*(-rev)*360.0f*Time.fixedDeltaTime;
			// This keeps the angle in the range 0 to 360 so it cannot grow without limit.
			t.rotation=Mathf.Repeat(t.rotation,360);
			t.graphic.localRotation =Quaternion.Euler(t.rotation,t.maxSteerAngle*steer,0)*t.originalRotation;

			if (t.coll.isGrounded) onGround=true;

			float thisSlip=cornerSlip+(t.powered?driveSlip:0)
			            +(t.handbraked?handBrakeSlip:0);
			
			ave+=thisSlip;

			WheelHit groundHit;
			
			if (t.coll.GetGroundHit(out groundHit)) // if grounding
			{
				// This places the wheel centre one radius above the contact point, measured along
				// the car's up axis.
				float newY=t.graphic.localPosition.y-(Vector3.Dot(t.graphic.position-groundHit.point,transform.up)-t.coll.radius);
				Vector3 localPosition=t.graphic.localPosition;
				localPosition.y=newY;
				t.graphic.localPosition=localPosition;

				if (thisSlip>0.5f) // if dust 
				{
					//   emmit dust
					groundDustEffect.position=groundHit.point;
					groundDustEffect.particleEmitter.worldVelocity=rigidbody.velocity*0.5f;
					
					// Dust emission starts at slip 0.5. A slip of 1.0 gives an emission of 1.5.
					groundDustEffect.particleEmitter.minEmission=(thisSlip-0.5f)*3;       
					groundDustEffect.particleEmitter.maxEmission=groundDustEffect.particleEmitter.minEmission;       
					groundDustEffect.particleEmitter.Emit();
				}
				
				// lastSkidMark links each new segment to the previous one. -1 makes the next mark
				// start fresh.
				if (thisSlip>0.75f && skidmarks!=null)  // if skids
				{
					// draw skidmarks
					t.lastSkidMark=skidmarks.AddSkidMark(groundHit.point,
					                                     groundHit.normal,
					                                      (thisSlip-0.75f)*0.7f,t.lastSkidMark);
					// and skid sound	                      
					SkidAudioSource.volume = Mathf.Max(SkidAudioSource.volume, thisSlip);
				}
				else // otherwise don't draw skidmarks
				{
					t.lastSkidMark=-1;
				}
			}
			else // also don't draw skidmarks
				t.lastSkidMark=-1;
		}
		
		// calc average slip and devide by the number of wheels
		ave /= wheels.Length;
	}
	

    //****************************************
	// automatic transmission
	public virtual void AutomaticTransmission(){
		
		// Reverse (gear 0) never shifts automatically. Forward shifting stays between gear 1 and
		// the last ratio.
		if (gear>0) // forward
		{
		    //  shift up
			if (engineRPM>shiftUpRPM && gear<gearRatios.Length-1) gear++;
			//  shift down
			if (engineRPM<shiftDownRPM && gear>1) gear--;
		}
	}
	
	//**************************
	// calc torque of engine
	public virtual float CalcEngine(){
		float wTorque;

		if (brake+handbrake>0.1f) motor=0;

		if (!onGround) // if not grounding
		{
			// engine RPM based on throttle
			engineRPM+=(motor-0.3f)*25000.0f*Time.deltaTime;
			
			engineRPM=Mathf.Clamp(engineRPM,minRPM,maxRPM);
			
			wTorque=0;
		}
		else // otherwise engine RPM is bound by wheel RPM
		{
			
			AutomaticTransmission();
			
			// Example: 300 wheel RPM × 2.66 × 3.4 ≈ 2713 RPM in first gear.
			engineRPM=wheelRPM*gearRatios[gear]*finalDriveRatio;
			
			if (engineRPM<minRPM) engineRPM=minRPM;
			
			// At or above maxRPM, the engine gives no torque.
			if (engineRPM<maxRPM) // if RPM is in the prescribed range
			{
				// x maps RPM 0 to maxRPM onto the range -1 to 1. The torque factor a peaks at 1.0
				// at half of maxRPM and falls to 0.5 at both ends.
				float x=2.0f*(engineRPM/maxRPM)-1.0f;
				float a=0.5f*(-x*x+2.0f);
				
				float engTrq=gearRatios[gear]*finalDriveRatio/(wheelRadius);
				wTorque=motor*maxTorque*a*engTrq;
			}
			else // RPM is out of the range
				wTorque=0;
		}

		return wTorque;
		
	}

	
	//*******************************************
	// calu physical forces of the car
	public virtual void HandlePhysics(){
		
		var forwardVel=rigidbody.velocity;
		// The wheel RPM is only speed times 30, not based on the wheel radius. For example, 10 m/s
		// gives 300.
		wheelRPM=forwardVel.magnitude*60*0.5f;
		
		
		// Yaw spin is removed here because turning is done only by transform.Rotate below.
		rigidbody.angularVelocity=new Vector3(rigidbody.angularVelocity.x,0,rigidbody.angularVelocity.z);

        var forward=transform.TransformDirection(Vector3.forward);        // forward vector
		Vector3 forward_h=Vector3.Normalize(new Vector3(forward.x,0,forward.z)); // horizontal forward vector

        var vel_h=new Vector3(forwardVel.x,0,forwardVel.z); 
		
		// Mathf.Sign returns 1 for zero, so a car standing still counts as moving forward.
		rev=Mathf.Sign(Vector3.Dot(vel_h,forward_h)); //  0: back, 1: forward
		
		// A sqrMagnitude of 0.5 is about 0.71 m/s.
		if (rev<0 || vel_h.sqrMagnitude<0.5f)
		{
			if (brake>0.1f) gear=0; //  change back gear
		}
		
		// In reverse gear, throttle and brake swap, so the brake input drives the car backward.
		if (gear==0) // if brake
		{
		    //  exchange gas with brake
			var brkTmp=brake;
		    brake=motor;
		    motor=brkTmp;

			//  change forward gear
			if (rev>0 || vel_h.sqrMagnitude<0.5f)
			{
				if (brake>0.1f) gear=1;
			}
		}
		
		//  forward power
		var engine=forward_h*CalcEngine();
		
		//  compute braking value
		var brk=brake+handbrake*0.5f;
		if (brk>1.0f) brk=1.0f;
		// brk is capped at 1, so deceleration never exceeds maxBrakeAccel m/s².
		brk=rigidbody.mass*brk*maxBrakeAccel;
	
		//  normalize vel_h and move its scale to wheels recognitzing the floor
		var brakeForce=-vel_h.normalized*brk;
		
		// The forward direction is scaled to the current speed, then turned by the steering angle
		// to get the wanted velocity. rev flips it when reversing.
		forward_h*=vel_h.magnitude;
		
		// corning force 
		Vector3 cornerForce; 
	    float velDirChange;
		
		forward_h=Quaternion.AngleAxis (steer*30.0f,Vector3.up)*forward_h*rev;
		
		// The needed velocity change is capped at maxCornerAccel. The cornering force is this
		// change times the mass.
		velDirChange=Mathf.Min((forward_h-vel_h).magnitude,maxCornerAccel);
		cornerForce=-(vel_h-forward_h).normalized*velDirChange*rigidbody.mass;

		//  slip of corning
		cornerSlip=Mathf.Pow(velDirChange/maxCornerAccel,3);
		
		//  apply all forces
		rigidbody.AddForceAtPosition((brakeForce+engine+cornerForce),
		                              transform.position+transform.up*wheelY);// add force at the position
		
        // reverse steering
		var steerAsistance=1+handbrake*4;
		if (rev<0) steerAsistance=1;
		
		// This sets how fast the steering responds: 16 at a standstill, and 2 at 7 m/s.
		var tendencyChange=(15/(2*forwardVel.magnitude+1)+1)*steerAsistance;
		var tendencyOprose=1-handlingTendency*cornerSlip;
		
		// When countersteering against the current spin, the slip does not reduce the rotation
		// limit.
		if (rev*steer*steerVelo<0) tendencyOprose=1;
			
		var maxRotate=2*Time.fixedDeltaTime*steerAsistance*tendencyOprose;
		
		
		var velocityFactor=forwardVel.magnitude;
			
		// The power curve is applied only above 1, so the factor stays continuous at 1.
		float powVelFactor=velocityFactor>=1.0f ? Mathf.Pow(velocityFactor,0.3f):velocityFactor;
		var targetSteerVelo=rev*steer*powVelFactor*0.5f*Time.fixedDeltaTime*steerAsistance;
		if (forwardVel.magnitude<0.1f) targetSteerVelo=0;

		if (targetSteerVelo>steerVelo) 
		{
			// steerVelo moves toward its target in limited steps and never overshoots it.
			steerVelo+=0.02f*Time.fixedDeltaTime*tendencyChange;
			if (targetSteerVelo<steerVelo) steerVelo=targetSteerVelo; 
		}
		else
		{
			steerVelo-=0.02f*Time.fixedDeltaTime*tendencyChange;
			if (targetSteerVelo>steerVelo) steerVelo=targetSteerVelo; 
		}
		
		// steerVelo is in radians per step; Rotate takes degrees.
		steerVelo=Mathf.Clamp(steerVelo,-maxRotate,maxRotate);
		transform.Rotate(Vector3.up*steerVelo*Mathf.Rad2Deg);
	
	}
	
	//   fixed update
	public virtual void FixedUpdate()
	{
	    if(Health<0) return;

		var dis=Vector3.Distance(playerTransform.position,transform.position);
		// The car chases the player when within distanceVisible, and otherwise follows the
		// waypoints. The waypoint also advances whenever the current target is within 20 units.
		if(dis<distanceVisible)
		    waypointPosition=playerTransform;
		else
		    waypointPosition=curWayPoint.transform;
		
		if(Vector3.Distance(waypointPosition.position,transform.position)<pickNextWaypointDistance)
		    curWayPoint=PickNextWaypoint(curWayPoint);

	    //********************
		//  calc steer angle
        Transform trans=this.gameObject.transform;
 		
		var targetPos=waypointPosition.position;
		var pos=trans.position;
		
		var qX=pos.x-targetPos.x;
		var qZ=pos.z-targetPos.z;

        // This is the target bearing relative to the heading, offset by -90 degrees. So sin is
        // minus the cosine of that bearing, and cos is its sine.
        var deg=Mathf.Atan2(qX,qZ)*Mathf.Rad2Deg-270-trans.eulerAngles.y;
        
        var qCosYrad =Mathf.Cos(deg*Mathf.Deg2Rad);
        var qSinYrad =Mathf.Sin(deg*Mathf.Deg2Rad);
        
       
		brake      = 0.0f;
		handbrake  = 0.0f;

        // The target is ahead when sin is below 0, so the car drives forward. Otherwise it
        // reverses with mirrored steering. Steer can reach ±3 here.
        if(qSinYrad<0)
        {
		    //  launch up
		    steer =qCosYrad*3.0f;
		    motor = 1.0f;
		}
		else  
		{
		    //  back up
		    steer =-qCosYrad*3.0f;
		    motor =-1.0f;
	    }

		Drive();
	}

	// drive with the controls set: forces, wheels and engine sound
	public virtual void Drive()
	{
		//  if grounding
		if (onGround)
		    HandlePhysics(); // calc physical influence
		else
		    CalcEngine();   // just calcEngine

		UpdateWheels(); // update wheels
		
		// engine sound
		audio.pitch=0.5f+0.2f*motor+0.8f*engineRPM/maxRPM;
		audio.volume=0.5f+0.8f*motor+0.2f*engineRPM/maxRPM;
	}

    public virtual void Detonate ()
    {
	}
	
	public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume) {
		GameObject obj = new GameObject("One shot audio");
		obj.transform.position = position;
        AudioSource source = (AudioSource)obj.AddComponent (typeof(AudioSource));

		source.clip = clip;
		source.volume=volume;
		source.Play ();
        
		// The temporary object removes itself once the clip has finished playing.
		Destroy(obj, clip.length);
		return source ;
	}
	
		public AudioClip acol1;               //  audio clip  
		public AudioClip acol2;              //  audio clip  
		public AudioClip askid;              //  audio clip  
	
  
    public virtual void OnCollisionEnter (Collision collision) {
		// The else belongs to the inner if. So a speed of 2 or less plays nothing, 2 to 20 plays a
		// light sound, and above 20 causes damage. A speed of 30 does 0.003 damage.
		if(collision.relativeVelocity.magnitude>2)
		if(collision.relativeVelocity.magnitude>20)
		{
			PlayAudioClip(acol2, transform.position, 1.0f);
			OnHit(collision.relativeVelocity.magnitude/10000);
		}
		else
			PlayAudioClip(acol1, transform.position, 1.0f);
	}



    public virtual void OnTriggerEnter(Collider other) {
  		// Only a trigger named Bumper Trigger whose parent is named Player causes damage.
  		if ("Bumper Trigger"==other.gameObject.name && "Player"==other.gameObject.transform.parent.name)
 		    OnHit(bumberHit);
 	}

  	public virtual void OnHit(float hit) {
  		Health-=hit;

       
		// Smoke starts once, on the hit that takes the health below zero.
		if(Health<0 && Health+hit>=0)
		{
			 GameObject go=(GameObject)Instantiate(smokePrefab);
			 go.transform.parent=transform;
			 go.transform.localPosition= new Vector3(0,1.0f,2.7f);
			 go.transform.localRotation= Quaternion.identity; 
		}
 	}

	public GameObject smokePrefab;
	
	public virtual AutoWayPoint PickNextWaypoint (AutoWayPoint currentWaypoint) {
		//  calc forward vector
		var forward=transform.TransformDirection(Vector3.forward);

		var closest=currentWaypoint;
		// Only waypoints within 1000 units count. If none lies ahead, the current waypoint is
		// kept.
		float dist=1000.0f;
		foreach (AutoWayPoint nextWaypoint in currentWaypoint.connected)
		{
	        Transform trans=this.gameObject.transform;

			//  calc cosign
			var targetPos=nextWaypoint.transform.position;
			var pos=trans.position;
			
		    var dwayPoint=Vector3.Distance(targetPos,pos);
		    var qX=pos.x-targetPos.x;
		    var qZ=pos.z-targetPos.z;

            var deg=Mathf.Atan2(qX,qZ)*Mathf.Rad2Deg-270-trans.eulerAngles.y;
            
            var qCosYrad =Mathf.Cos(deg*Mathf.Deg2Rad);
            var qSinYrad =Mathf.Sin(deg*Mathf.Deg2Rad);
            if(dwayPoint<dist && nextWaypoint!=currentWaypoint)
            	if(qSinYrad<0) {
			        closest =nextWaypoint;
			        dist=dwayPoint;
			    }
		}

		return closest;
	}
	
	public virtual void Main () {}      
}
