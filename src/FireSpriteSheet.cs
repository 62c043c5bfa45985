/*
 * Drives a fire sprite-sheet shader on a SpriteRenderer or a UI Image, in edit mode as well as
 * play mode. OnEnable installs a material: ForceMaterial when one is assigned, otherwise a newly
 * created material on the fire shader. It then binds the "FireSheet" resource texture. Update
 * swaps materials as ForceMaterial is set or cleared and pushes the inspector values into the
 * current one. OnDisable, and OnDestroy in the editor outside play mode, restore a default sprite
 * material. The SpriteRenderer is checked first, so when both components exist only it is driven.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.External_Assets.TSFX.core;

[System.Serializable]

[ExecuteInEditMode]
public class FireSpriteSheet : MonoBehaviour
{
	[HideInInspector] public bool ActiveChange = true;
    string shader = "ts/anim/FireSheet";
	[HideInInspector] public Material ForceMaterial;
	[HideInInspector] [Range(0,1)] public float _Alpha = 1;
	[HideInInspector] [Range(64,256)] public float _Value1 = 64;
	[HideInInspector] [Range(0,2)] public float _Value2 = 1;
	[HideInInspector] [Range(0,1)] public float _Value3 = 1;
	[HideInInspector] public Texture2D __MainTex2;
	[HideInInspector] public float _Value4 = 0f;
	[HideInInspector] public bool _AutoScrollX;
	[HideInInspector] [Range(0,10)] public float _AutoScrollSpeedX;
	[HideInInspector] public bool _AutoScrollY;
	[HideInInspector] [Range(0,10)] public float _AutoScrollSpeedY;
	/// <summary>
	/// Records which material Update last installed: 0 for the created material, 1 for
	/// ForceMaterial. Update compares it with ForceMaterial to decide when to swap.
	/// </summary>
	[HideInInspector] public int ShaderChange = 0;
	private Material tempMaterial;
	private Material defaultMaterial;
	private Image CanvasImage;
	/// <summary>
	/// While true, the atlas UV rectangle is not pushed again; Start clears it, so the next Update
	/// recomputes it.
	/// </summary>
	public bool _setAtlases;

	/// <summary>
	/// Start relies on the Image cached here. The other callbacks fetch it again whenever it is
	/// still null.
	/// </summary>
	void Awake()
	{
		if (gameObject.GetComponent<UnityEngine.UI.Image>() != null)
		{
		    CanvasImage = gameObject.GetComponent<UnityEngine.UI.Image> ();
        }
    }
    
	// Use this for initialization
	void Start () 
	{
		// Start runs after OnEnable, so this rebinds the texture on the material OnEnable
		// installed.
		__MainTex2 = Resources.Load("FireSheet") as Texture2D;
		ShaderChange = 0;

		if (gameObject.GetComponent<SpriteRenderer>() != null)
		{
			GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex2", __MainTex2);
        }

		else if (gameObject.GetComponent<UnityEngine.UI.Image>() != null)
		{
			CanvasImage.material.SetTexture("_MainTex2", __MainTex2);
        }
        
		_setAtlases = false;
    }

	public void CallUpdate()
	{
		this.Update ();
	}

    void Update()
    {
        if (gameObject.GetComponent<UnityEngine.UI.Image>() != null && CanvasImage == null)
		{
		    CanvasImage = gameObject.GetComponent<UnityEngine.UI.Image> ();
        }

		// A ForceMaterial assigned while the created material is in use replaces it: the created
		// material is destroyed and ForceMaterial is switched to the fire shader.
		if (ShaderChange == 0 && ForceMaterial != null) 
		{
			ShaderChange = 1;
			
			if(tempMaterial != null)
			{
				DestroyImmediate (tempMaterial);
			}

			if (gameObject.GetComponent<SpriteRenderer>() != null)
			{
				GetComponent<Renderer>().sharedMaterial = ForceMaterial;
			}
			else if (gameObject.GetComponent<UnityEngine.UI.Image>() != null)
			{
				CanvasImage.material = ForceMaterial;
			}

            ForceMaterial.hideFlags = HideFlags.None;
            ForceMaterial.shader = Shader.Find(shader);
        }

		// Once an installed ForceMaterial is cleared, a new material on the fire shader takes its
		// place and ShaderChange returns to 0.
		if (ForceMaterial == null && ShaderChange == 1) 
		{
			if(tempMaterial != null)
			{
				DestroyImmediate (tempMaterial);
			}

			tempMaterial = new Material(Shader.Find(shader)) as Material;
			tempMaterial.hideFlags = HideFlags.None;

			if (gameObject.GetComponent<SpriteRenderer>() != null)
			{
				GetComponent<Renderer>().sharedMaterial = tempMaterial;
			}
			else if (gameObject.GetComponent<UnityEngine.UI.Image>() != null)
			{
				CanvasImage.material = tempMaterial;
			}

			ShaderChange = 0;		
		}
		
		if (ActiveChange)
		{
			if (gameObject.GetComponent<SpriteRenderer>() != null)
			{
				// The shader receives 1 - _Alpha, so the default _Alpha of 1 sends 0 and an _Alpha
				// of 0 sends 1.
				GetComponent<Renderer>().sharedMaterial.SetFloat("_Alpha", 1f - _Alpha);
				GetComponent<Renderer>().sharedMaterial.SetFloat("_Value1", _Value1);
				GetComponent<Renderer>().sharedMaterial.SetFloat("_Value2", _Value2);
				GetComponent<Renderer>().sharedMaterial.SetFloat("_Value3", _Value3);
				GetComponent<Renderer>().sharedMaterial.SetFloat("_Value4", _Value4);

				// "_TimeS" is 1.25 while the time scale is above 1 and 1 otherwise: 1 at a scale
				// of 0.5 or 1, and 1.25 at 2.
				GetComponent<Renderer>().sharedMaterial.SetFloat("_TimeS", Time.timeScale > 1 ? 1.25f : 1);
            
				if (!_setAtlases) 
				{
					// "_TexcoordAtlas" is set only for a sprite that TextureHelper reports as part
					// of an atlas. The flag is set either way, so the check runs once.
					if (TextureHelper.IsSubTexture(gameObject.GetComponent<SpriteRenderer>())) 
					{
						GetComponent<Renderer>().sharedMaterial.SetVector ("_TexcoordAtlas", TextureHelper.GetUvInAtlasVector4(GetComponent<SpriteRenderer>()));
                    }
					_setAtlases = true;
                }
            }
			else if (gameObject.GetComponent<UnityEngine.UI.Image>() != null)
			{
				CanvasImage.material.SetFloat("_Alpha", 1f - _Alpha);
				CanvasImage.material.SetFloat("_Value1", _Value1);
				CanvasImage.material.SetFloat("_Value2", _Value2);
				CanvasImage.material.SetFloat("_Value3", _Value3);
				CanvasImage.material.SetFloat("_Value4", _Value4);

				CanvasImage.material.SetFloat("_TimeS", Time.timeScale > 1 ? 1.25f : 1);
            
				if (!_setAtlases) 
				{
					if (TextureHelper.IsSubTexture(gameObject.GetComponent<UnityEngine.UI.Image>())) 
					{
						CanvasImage.material.SetVector ("_TexcoordAtlas", TextureHelper.GetUvInAtlasVector4(gameObject.GetComponent<UnityEngine.UI.Image>()));
                    }
					_setAtlases = true;
                }
            }
        }
	}

	void OnDestroy()
	{
		if (gameObject.GetComponent<UnityEngine.UI.Image>() != null && CanvasImage == null)
		{
		    CanvasImage = gameObject.GetComponent<UnityEngine.UI.Image> ();
		}

		// Cleanup here runs only in the editor outside play mode; in play mode nothing is
		// destroyed or restored.
		if (! Application.isPlaying && Application.isEditor)
		{
			if(tempMaterial != null)
			{
				DestroyImmediate (tempMaterial);
			}

			if (gameObject.activeSelf && defaultMaterial != null)
			{
				if (gameObject.GetComponent<SpriteRenderer>() != null)
				{
					GetComponent<Renderer>().sharedMaterial = defaultMaterial;
					GetComponent<Renderer>().sharedMaterial.hideFlags = HideFlags.None;
				}
				else if (gameObject.GetComponent<UnityEngine.UI.Image>() != null)
				{
					CanvasImage.material = defaultMaterial;
					CanvasImage.material.hideFlags = HideFlags.None;
				}
			}
        }
    }

	void OnDisable()
	{
		if (gameObject.GetComponent<UnityEngine.UI.Image>() != null && CanvasImage == null)
		{
		    CanvasImage = gameObject.GetComponent<UnityEngine.UI.Image> ();
		}

		// The default material comes back only when the GameObject's own active flag is set and
		// OnEnable has created defaultMaterial.
		if (gameObject.activeSelf && defaultMaterial != null)
        {
			if (gameObject.GetComponent<SpriteRenderer>() != null)
			{
				GetComponent<Renderer>().sharedMaterial = defaultMaterial;
				GetComponent<Renderer>().sharedMaterial.hideFlags = HideFlags.None;
			}
			else if (gameObject.GetComponent<UnityEngine.UI.Image>() != null)
			{
				CanvasImage.material = defaultMaterial;
				CanvasImage.material.hideFlags = HideFlags.None;
			}
        }
    }

	void OnEnable()
	{
		if (gameObject.GetComponent<UnityEngine.UI.Image>() != null && CanvasImage == null)
		{
		    CanvasImage = gameObject.GetComponent<UnityEngine.UI.Image> ();
		}

		if (defaultMaterial == null) 
		{
			defaultMaterial = new Material(Shader.Find( "Sprites/Default" ));
		}

		if (ForceMaterial == null) 
		{
			ActiveChange = true;
			// A fresh material for each enable; the temp material from a previous enable is
			// destroyed first.
			if(tempMaterial != null)
			{
				DestroyImmediate (tempMaterial);
			}
			tempMaterial = new Material(Shader.Find(shader)) as Material;
			tempMaterial.hideFlags = HideFlags.None;

			if (gameObject.GetComponent<SpriteRenderer>() != null)
			{
				GetComponent<Renderer>().sharedMaterial = tempMaterial;
			}
			else if (gameObject.GetComponent<UnityEngine.UI.Image>() != null)
			{
				CanvasImage.material = tempMaterial;
			}

			__MainTex2 = Resources.Load("FireSheet") as Texture2D;
        }
		else 
		{
            // ForceMaterial itself is switched to the fire shader and assigned, so every user of
            // that asset sees the change.
            ForceMaterial.shader = Shader.Find(shader);
            ForceMaterial.hideFlags = HideFlags.None;

			if (gameObject.GetComponent<SpriteRenderer>() != null)
			{
				GetComponent<Renderer>().sharedMaterial = ForceMaterial;
			}
			else if (gameObject.GetComponent<UnityEngine.UI.Image>() != null)
			{
				CanvasImage.material = ForceMaterial;
			}

			__MainTex2 = Resources.Load("FireSheet") as Texture2D;
        }

		// The texture is set to Repeat before it is bound as "_MainTex2"; if the resource fails to
		// load, binding is skipped.
		if (__MainTex2) 
		{
			__MainTex2.wrapMode = TextureWrapMode.Repeat;

			if (gameObject.GetComponent<SpriteRenderer>() != null)
			{
				GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex2", __MainTex2);
			}
			else if (gameObject.GetComponent<UnityEngine.UI.Image>() != null)
			{
				CanvasImage.material.SetTexture("_MainTex2", __MainTex2);
			}
        }
    }
}
