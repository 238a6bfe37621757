/*
 * Loads named character and pet UI models through DRPatchMgr, attaches them under a
 * caller-supplied parent and prepares their materials for display. A lazily created singleton
 * serves every caller. The View and ViewResult methods hand each new model back to the caller,
 * while the MainMenu methods keep one current character and one current pet in fields and replace
 * them on each call. Every loader turns a model name into "UI_" plus the name, re-resolves
 * renderer shaders by name and, where the model has a DRPlayerFace, forces the normal face. Update
 * spins drillTransform about its local Y axis whenever it is set.
 */
using UnityEngine;

public class DR3DUIViewer : MonoBehaviour {
	
		/// <summary>
		/// The first access looks for an existing DR3DUIViewer in the scene; only if none exists
		/// does it create a new GameObject carrying one. Later accesses reuse the cached reference.
		/// </summary>
		public static DR3DUIViewer instance
		{
				get
				{
						if(s_Instance ==null)
						{
								s_Instance = FindObjectOfType(typeof(DR3DUIViewer)) as DR3DUIViewer;
						}
	
						if(s_Instance == null)
						{
								GameObject game = new GameObject("DR3DUIViewer");
								s_Instance = game.AddComponent(typeof(DR3DUIViewer)) as DR3DUIViewer;
						}
	
						return s_Instance;
				}
		}
		private static DR3DUIViewer s_Instance = null;
		
		/// <summary>
		/// Clearing the cache lets the next access of instance search the scene again or build a
		/// fresh viewer, rather than return a destroyed object.
		/// </summary>
		void OnDestroy()
		{
				s_Instance = null;
		}

		/// <summary>
		/// Degrees per second for the drill spin in Update.
		/// </summary>
		public float drillRotationSpeed = 100.0f;
		
		private Transform drillTransform = null;
		
		/// <summary>
		/// The current main-menu models; each MainMenu call destroys the previous one before
		/// loading its replacement.
		/// </summary>
		private GameObject main3DUICharacterModel = null;
		private GameObject main3DUIPetModel = null;
		
		/// <summary>
		/// A name of "-" means no model and returns null. An empty string is not caught here and is
		/// still looked up as "UI_".
		/// </summary>
		public GameObject ViewCharacterModel(string szModelName, Vector3 pos, GameObject parent)
		{
				if(szModelName == "-") return null;

				string model_filename = string.Format("UI_{0}", szModelName);
				GameObject model_object = DRPatchMgr.instance.GetUICHAObject(model_filename);

				if(null != model_object)
				{						
						// The parent is set before the position, so pos is read in the parent's
						// local space.
						model_object.transform.parent = parent.transform;
						model_object.transform.localPosition = pos;
						// Only direct children are scanned for renderers. Reading
						// renderer.material gives each renderer its own material instance, and the
						// shader is replaced with whatever Shader.Find returns for the same name.
						for(int i = 0;i < model_object.transform.childCount;i++)	
						{
								if(model_object.transform.GetChild(i).renderer != null)
								{
										model_object.transform.GetChild(i).renderer.material.shader = Shader.Find(model_object.transform.GetChild(i).renderer.material.shader.name);
								}
						}					
						DRPlayerFace face = model_object.GetComponent<DRPlayerFace>();
						if(face){
							face.ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL);
						}
				}

				return model_object;
		}

		/// <summary>
		/// Same as the three-argument overload, except it also applies scale and sets the two
		/// outline widths on every child renderer without checking the shader.
		/// </summary>
		public GameObject ViewCharacterModel(string szModelName, Vector3 pos, GameObject parent, Vector3 scale)
		{	
				if(szModelName == "-") return null;

				string model_filename = string.Format("UI_{0}", szModelName);
				GameObject model_object = DRPatchMgr.instance.GetUICHAObject(model_filename);
						
				if(null != model_object)
				{			
						model_object.transform.parent = parent.transform;
						model_object.transform.localScale = scale;
						model_object.transform.localPosition = pos;
						for(int i = 0;i < model_object.transform.childCount;i++)	
						{
							if(model_object.transform.GetChild(i).renderer != null)
							{
								model_object.transform.GetChild(i).renderer.material.shader = Shader.Find(model_object.transform.GetChild(i).renderer.material.shader.name);
								model_object.transform.GetChild(i).renderer.material.SetFloat("_Outline", 0.04f);
								model_object.transform.GetChild(i).renderer.material.SetFloat("_Outline2", 0.02f);
							}
						}							
						DRPlayerFace face = model_object.GetComponent<DRPlayerFace>();
						if(face){
							face.ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL);
						}
				}
				
				return model_object;
		}
		
		/// <summary>
		/// Pet renderers are searched under the model's first child, not its direct children, so a
		/// pet prefab must have at least one child or GetChild(0) fails.
		/// </summary>
		public GameObject ViewPetModel(string szModelName, Vector3 pos, GameObject parent)
		{
				if(szModelName == "-") return null;

				string model_filename = string.Format("UI_{0}", szModelName);
				GameObject model_object = DRPatchMgr.instance.GetUIPETObject(model_filename);

				if(null != model_object)
				{						
						model_object.transform.parent = parent.transform;
						model_object.transform.localPosition = pos;
						for(int i = 0;i < model_object.transform.GetChild(0).childCount;i++)	
						{
								if(model_object.transform.GetChild(0).GetChild(i).renderer != null)
								{
										model_object.transform.GetChild(0).GetChild(i).renderer.material.shader = Shader.Find(model_object.transform.GetChild(0).GetChild(i).renderer.material.shader.name);
								}
						}				
						DRPlayerFace face = model_object.GetComponent<DRPlayerFace>();
						if(face){
							face.ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL);
						}
				}
				
				return model_object;
		}

		/// <summary>
		/// Outline widths here are half the character values (0.02 and 0.01). They are written only
		/// when the shader declares the property, so pet shaders without outlines are left
		/// unchanged.
		/// </summary>
		public GameObject ViewPetModel(string szModelName, Vector3 pos, GameObject parent, Vector3 scale)
		{
				if(szModelName == "-") return null;

				string model_filename = string.Format("UI_{0}", szModelName);
				GameObject model_object = DRPatchMgr.instance.GetUIPETObject(model_filename);
				
				if(null != model_object)
				{						
						model_object.transform.parent = parent.transform;
						model_object.transform.localScale = scale;
						model_object.transform.localPosition = pos;
						for(int i = 0;i < model_object.transform.GetChild(0).childCount;i++)	
						{
							if(model_object.transform.GetChild(0).GetChild(i).renderer != null)
							{
								model_object.transform.GetChild(0).GetChild(i).renderer.material.shader = Shader.Find(model_object.transform.GetChild(0).GetChild(i).renderer.material.shader.name);
								if(model_object.transform.GetChild(0).GetChild(i).renderer.material.HasProperty("_Outline"))
								{
									model_object.transform.GetChild(0).GetChild(i).renderer.material.SetFloat("_Outline", 0.02f);
								}	
								if(model_object.transform.GetChild(0).GetChild(i).renderer.material.HasProperty("_Outline2"))
								{
									model_object.transform.GetChild(0).GetChild(i).renderer.material.SetFloat("_Outline2", 0.01f);
								}
							}
						}					
						DRPlayerFace face = model_object.GetComponent<DRPlayerFace>();
						if(face){
							face.ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL);
						}
				}
				
				return model_object;
		}

		/// <summary>
		/// Unlike the View methods, the empty string is the no-model marker, and the DRPlayerFace
		/// reset is not applied.
		/// </summary>
		public GameObject ViewResultPetModel(string szModelName, GameObject parent)
		{
				if(szModelName == string.Empty) return null;

				string model_filename = string.Format("UI_{0}", szModelName);
				GameObject model_object = DRPatchMgr.instance.GetUIPETObject(model_filename);
				
				if(null != model_object)
				{
						// Assigning the parent keeps the world transform and so can change
						// localScale. The prefab's own local scale is saved here and restored
						// after reparenting.
						Vector3 notChangeScale = model_object.transform.localScale;
					
						model_object.transform.parent = parent.transform;
						// The model is always placed 4.5 units along the parent's local Z axis,
						// whatever position the prefab had.
						model_object.transform.localPosition = new Vector3(0, 0, 4.5f);
						model_object.transform.localScale = notChangeScale;
						for(int i = 0;i < model_object.transform.GetChild(0).childCount;i++)	
						{
								if(model_object.transform.GetChild(0).GetChild(i).renderer != null)
								{
										model_object.transform.GetChild(0).GetChild(i).renderer.material.shader = Shader.Find(model_object.transform.GetChild(0).GetChild(i).renderer.material.shader.name);
								}
						}				
				}
				
				return model_object;
		}
		
		/// <summary>
		/// Character counterpart of ViewResultPetModel: renderers are scanned on direct children
		/// and the face is left as loaded.
		/// </summary>
		public GameObject ViewResultCharacterModel(string szModelName, GameObject parent)
		{	
				if(szModelName == string.Empty) return null;

				string model_filename = string.Format("UI_{0}", szModelName);
				GameObject model_object = DRPatchMgr.instance.GetUICHAObject(model_filename);
						
				if(null != model_object)
				{			
						Vector3 notChangeScale = model_object.transform.localScale;
					
						model_object.transform.parent = parent.transform;
						model_object.transform.localPosition = new Vector3(0, 0, 4.5f);
						model_object.transform.localScale = notChangeScale;					
						for(int i = 0;i < model_object.transform.childCount;i++)	
						{
								if(model_object.transform.GetChild(i).renderer != null)
								{
										model_object.transform.GetChild(i).renderer.material.shader = Shader.Find(model_object.transform.GetChild(i).renderer.material.shader.name);
								}
						}							
				}
				
				return model_object;
		}
		
		/// <summary>
		/// Destroys every child of the viewer's own GameObject. Models that callers attached to
		/// other parents are not affected. Destroy is deferred until the end of the frame, so the
		/// loop is not disturbed as objects are removed. Clearing drillTransform stops the spin in
		/// Update.
		/// </summary>
		public void ClearViewModels()
		{
				foreach(Transform t in transform)
				{
						Destroy(t.gameObject);
				}
			
				drillTransform = null;
		}
		
		/// <summary>
		/// An empty name returns early and leaves any current character model in place. If the
		/// lookup returns null, the field is left null and no model is shown.
		/// </summary>
		public void MainMenu3DCharacterModel(string szModelName, Transform parent)
		{
				if(szModelName == string.Empty) return;

			if(main3DUICharacterModel != null)
			{
				Destroy(main3DUICharacterModel);
				main3DUICharacterModel = null;
			}

				string model_filename = string.Format("UI_{0}", szModelName);
				main3DUICharacterModel = DRPatchMgr.instance.GetUICHAObject(model_filename);
						
				if(null != main3DUICharacterModel)
				{			
						// Both local position and local scale are saved and restored, so the
						// prefab keeps its authored offset relative to the new parent. The
						// rotation is then fixed to (270, 180, 0).
						Vector3 notChangePos = main3DUICharacterModel.transform.localPosition;
						Vector3 notChangeScale = main3DUICharacterModel.transform.localScale;
					
						main3DUICharacterModel.transform.parent = parent;
						main3DUICharacterModel.transform.localPosition = notChangePos;
						main3DUICharacterModel.transform.localEulerAngles = new Vector3(270, 180, 0);
						main3DUICharacterModel.transform.localScale = notChangeScale;
						
						for(int i = 0;i < main3DUICharacterModel.transform.childCount;i++)	
						{
								if(main3DUICharacterModel.transform.GetChild(i).renderer != null)
								{
										main3DUICharacterModel.transform.GetChild(i).renderer.material.shader = Shader.Find(main3DUICharacterModel.transform.GetChild(i).renderer.material.shader.name);
								}
						}		
						
						DRPlayerFace face = main3DUICharacterModel.GetComponent<DRPlayerFace>();
						if(face){
							face.ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL);
						}
				}
		}
		
		/// <summary>
		/// Pet version of MainMenu3DCharacterModel, with renderers scanned under the first child as
		/// in ViewPetModel.
		/// </summary>
		public void MainMenu3DPetModel(string szModelName, Transform parent)
		{
				if(szModelName == string.Empty) return;

			if(main3DUIPetModel != null)
			{
				Destroy(main3DUIPetModel);
				main3DUIPetModel = null;
			}

				string model_filename = string.Format("UI_{0}", szModelName);
				main3DUIPetModel = DRPatchMgr.instance.GetUIPETObject(model_filename);
						
				if(null != main3DUIPetModel)
				{			
						Vector3 notChangePos = main3DUIPetModel.transform.localPosition;
						Vector3 notChangeScale = main3DUIPetModel.transform.localScale;
					
						main3DUIPetModel.transform.parent = parent;
						main3DUIPetModel.transform.localPosition = notChangePos;
						main3DUIPetModel.transform.localEulerAngles = new Vector3(270, 180, 0);
						main3DUIPetModel.transform.localScale = notChangeScale;
						
						for(int i = 0;i < main3DUIPetModel.transform.GetChild(0).childCount;i++)	
						{
								if(main3DUIPetModel.transform.GetChild(0).GetChild(i).renderer != null)
								{
										main3DUIPetModel.transform.GetChild(0).GetChild(i).renderer.material.shader = Shader.Find(main3DUIPetModel.transform.GetChild(0).GetChild(i).renderer.material.shader.name);
								}
						}	

						DRPlayerFace face = main3DUIPetModel.GetComponent<DRPlayerFace>();
						if(face){
							face.ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL);
						}
				}
		}
		
		/// <summary>
		/// Static, so it is shared by every DR3DUIViewer instance and holds the last computed
		/// angle.
		/// </summary>
		private static float rotationY = 0.0f;
		
		void Update()
		{
				if(null != drillTransform)
				{
						// The angle is computed from total elapsed time, not accumulated per
						// frame. For example, at 100 degrees per second and Time.time = 2.5, Y is
						// 250 degrees. X and Z are kept from the current rotation.
						rotationY = Time.time * drillRotationSpeed;
						drillTransform.localEulerAngles = new Vector3(drillTransform.localEulerAngles.x,
						                                                   rotationY, 
						                                                   drillTransform.localEulerAngles.z);					
				}
		}
}
