/*
 * Applies weather and day or night to the scene and scales surface grip. SetWeather records the
 * chosen type, saves the scene's render values once and finds the matching preset. It then spawns
 * the preset's particle under the camera manager, sets fog, ambient light, skybox and sun, starts
 * the weather sound and scales every physic material's friction. SetDayTime darkens the lighting
 * for night and passes the flag to every OffroadCarController. StopWeatherPhysics restores
 * friction from each surface's DefaultStiffnes; OnDestroy also runs it once weather physics have
 * been applied.
 */
namespace RGSK
{
	using UnityEngine;
	using Random = UnityEngine.Random;
    using System.Collections.Generic;

    public class SurfaceManager : Singleton<SurfaceManager>
	{
		public enum TerrainParticlesTypeEnum
		{
			Ground,
			Dirt,
			Sand,
			Snow
		}

		[System.Serializable]
		public class TerrainSurface
		{
			public string SurfaceName;
			public Texture2D Texture;
			public TerrainParticlesTypeEnum TerrainParticleType;
			public AudioClip SkidSound;
			public bool AllowSkidmark;
			public bool IsPenaltySurface;
			public float DefaultStiffnes;
			[HideInInspector]
			public float Stiffnes;
		}

		[System.Serializable]
		public class PhysicMaterialSurface
		{
			public string SurfaceName;
			public PhysicMaterial PhysicMaterial;
			public ParticleSystem SkidParticle;
			public AudioClip SkidSound;
			public bool AllowSkidmark;
			public bool IsPenaltySurface;
			public float DefaultStiffnes;
			[HideInInspector]
			public float Stiffnes;
		}

		[System.Serializable]
		public class WeatherConditions
		{
			public string WeatherName;
			public WeatherConditionsTypeEnum WeatherType;
			public ParticleSystem WeatherParticle;
			public float StiffnesKoef;
			public float SideWayStiffnesKoef = 2f;

			public float FogEnd = 300f;
			public bool isNeedDefaltFogEnd;
			public bool isNeedDefaltFogColor;
			public Color fogColor;
			public bool isNeedDefaltAmbientColor;
			public Color ambientColor;
			public bool isNeedDefaltLightIntensity;
			public float lightIntensity = 1f;
			public bool isNeedDefaltSkybox;
			public Material skyboxMaterial;
		}
        /// <summary>
        /// Set by SetWeather even when WeatherConditionsList is empty.
        /// </summary>
        public WeatherConditionsTypeEnum currentWeatherType;
		[System.Serializable]
		public class TerrainParticles
		{
			public TerrainParticlesTypeEnum TerrainParticleType;
			public GameObject SkidParticle;
		}

		/// <summary>
		/// Makes SaveDefault capture render settings only once, so later weather changes fall back
		/// to the original scene values rather than to the previous preset's.
		/// </summary>
		bool isSaveDefault = false;
		/// <summary>
		/// The starting values of 300 and 1 stay in use until SaveDefault runs.
		/// </summary>
		float defaultFogEnd = 300f;
		Color defaultFogColor;
		Color defaultAmbientColor;
		Material defaultSkyboxMaterial;
		float defaultLightIntensity = 1f;

		[Header("Day Night")]
		public bool isNight = false;

		[Header("Terrain Surface")]
		[HideInInspector]
		public List<TerrainSurface> TerrainSurfaceTypesList = new List<TerrainSurface>();

		[Header("PhysicMaterial Surface")]
		public List<PhysicMaterialSurface> PhysicMaterialSurfaceList = new List<PhysicMaterialSurface>();

		[Header("Weather Conditions")]
		public List<WeatherConditions> WeatherConditionsList = new List<WeatherConditions>();

		[Header("Terrain Particles")]
		[HideInInspector]
		public List<TerrainParticles> TerrainParticlesList = new List<TerrainParticles>();

		/// <summary>
		/// Remembered so that StopWeatherAudio stops the sound started by the last SetWeather.
		/// </summary>
		WeatherConditionsTypeEnum currentWeatherAudioType;

		/// <summary>
		/// Holds the last preset's multipliers. isAddPhysicsCoef records that friction was changed,
		/// so OnDestroy knows it must restore it.
		/// </summary>
		[HideInInspector]
		public float currentPhysicsCoef = 0;
		[HideInInspector]
		public float currentPhysicsSidewayCoef = 0;
		bool isAddPhysicsCoef = false;

		#region Weather Management

		/// <summary>
		/// Set current weather to given preset.
		/// </summary>
		public void SetWeather(WeatherConditionsTypeEnum weatherConditionsType)
		{
            currentWeatherType = weatherConditionsType;
			if (WeatherConditionsList.Count == 0)
				return;

			// This must run before SetOtherWeatherSettings so the fallback values are the scene's
			// own.
			SaveDefault();

			// Find returns null when no preset has this type, and the next lines read its fields,
			// so every type passed here needs a preset in the list.
			WeatherConditions weatherCondition = WeatherConditionsList.Find((WeatherConditions weather) => weather.WeatherType == weatherConditionsType);

			// Each call spawns a new copy of the particle under the camera manager.
			SetWeatherParticles(weatherCondition.WeatherParticle);

			SetOtherWeatherSettings(weatherCondition);

			StartWeatherAudio(weatherConditionsType);

			StartWeatherPhysics(weatherCondition.StiffnesKoef, weatherCondition.SideWayStiffnesKoef,weatherCondition.WeatherType);
		}
		/// <summary>
		/// Save default setting , before change something weather.
		/// </summary>
		void SaveDefault()
		{
			if (!isSaveDefault)
			{
				isSaveDefault = true;
				defaultFogEnd = RenderSettings.fogEndDistance;
				defaultFogColor = RenderSettings.fogColor;
				defaultAmbientColor = RenderSettings.ambientSkyColor;
				defaultSkyboxMaterial = RenderSettings.skybox;
				if (RenderSettings.sun)
				{
					defaultLightIntensity = RenderSettings.sun.intensity;
				}
			}
		}

		/// <summary>
		/// Returns skid particle object from TerrainParticlesList. Returns null if there is none.
		/// </summary>
		public GameObject GetTerrainParticle(TerrainParticlesTypeEnum terrainParticlesType)
		{
			if (TerrainParticlesList.Count == 0)
				return null;

			// Returns null both when the list is empty and when no entry matches.
			TerrainParticles particles = TerrainParticlesList.Find((TerrainParticles type) => type.TerrainParticleType == terrainParticlesType);
			return particles != null ? particles.SkidParticle : null;
		}

		void SetOtherWeatherSettings(WeatherConditions weatherCondition)
		{
			RenderSettings.fogEndDistance = weatherCondition.isNeedDefaltFogEnd ? defaultFogEnd : weatherCondition.FogEnd;
			RenderSettings.fogColor = weatherCondition.isNeedDefaltFogColor ? defaultFogColor : weatherCondition.fogColor;
			RenderSettings.ambientSkyColor = weatherCondition.isNeedDefaltAmbientColor ? defaultAmbientColor : weatherCondition.ambientColor;
			RenderSettings.skybox = weatherCondition.isNeedDefaltSkybox ? defaultSkyboxMaterial : weatherCondition.skyboxMaterial;

			if (!weatherCondition.isNeedDefaltSkybox)
			{
				// With a custom skybox, its _Tint is set to the fog color just applied so the sky
				// matches the fog. The change is made on the skybox material itself.
				Color tint = RenderSettings.fogColor;
                RenderSettings.skybox.SetColor("_Tint", tint);
            }

            if (RenderSettings.sun)
			{
				RenderSettings.sun.intensity = weatherCondition.isNeedDefaltLightIntensity ? defaultLightIntensity : weatherCondition.lightIntensity;
			}
		}
		/// <summary>
		/// Set weather effect. Instantiate given particle if not null.
		/// </summary>
		void SetWeatherParticles(ParticleSystem particle)
		{
			if (particle == null)
				return;
			// The particle is spawned at this object, then reparented with zero local offset and
			// rotation so it follows the camera manager.
			GameObject particleGameObject = Instantiate(particle.gameObject, transform.position, transform.rotation);
			particleGameObject.transform.SetParent(RCCCamManager.Instance.transform);
			particleGameObject.transform.localPosition = Vector3.zero;
			particleGameObject.transform.localRotation = Quaternion.identity;
		}


        public void SetDayTime(bool isNight)
        {
            this.isNight = isNight;
            if (isNight)
            {
                // Night subtracts 0.25 from every channel of the ambient, fog and sun colors and
                // cuts sun intensity to a quarter. For example, fog at 0.6 gray becomes 0.35. The
                // changes are relative, so calling again darkens further, and passing false does
                // not undo them.
                float overColor = 0.25f;
                RenderSettings.ambientSkyColor -= Color.white * overColor;
                RenderSettings.fogColor -= Color.white * overColor;
                if (RenderSettings.sun)
                {
                    RenderSettings.sun.color -= Color.white * overColor;
                    RenderSettings.sun.intensity *= overColor;
                }
				// A copy of the skybox material is darkened and assigned, so the original
				// material's _Tint is not changed. The skybox must have a _Tint property.
				var skybox = new Material(RenderSettings.skybox);
				var color = RenderSettings.skybox.GetColor("_Tint");
                skybox.SetColor("_Tint", color - (Color.white * overColor));
                RenderSettings.skybox = skybox;
            }
            // Runs for both day and night so every car picks up the current flag.
            ResetNightLights();
        }

		public void ResetNightLights()
        {
            // Only cars present at call time are updated; a car added later needs ResetNightLights
            // called again.
            OffroadCarController[] rccControllers = FindObjectsOfType<OffroadCarController>();
            foreach(var rccController in rccControllers)
            {
                rccController.SetIsInNight(isNight);
            }
        }

		#endregion

		#region Weather Audio Management

		/// <summary>
		/// Start given weatherConditionsType sound.
		/// </summary>
		void StartWeatherAudio(WeatherConditionsTypeEnum type)
		{
			currentWeatherAudioType = type;
			// Only Rain, Storm and Blizzard have sounds. Any other type starts nothing but is
			// still recorded.
			switch (type)
			{
				case WeatherConditionsTypeEnum.Rain:

					AudioController.Instance.PlayRain();

					break;
				case WeatherConditionsTypeEnum.Storm:
					AudioController.Instance.PlaySandStorm();
					break;
				case WeatherConditionsTypeEnum.Blizzard:
					AudioController.Instance.PlaySnowStorm();
					break;
			}
		}
		/// <summary>
		/// Stop current weather sound.
		/// </summary>
		public void StopWeatherAudio()
		{
			// Stops only the sound of the type recorded by the last StartWeatherAudio.
			switch (currentWeatherAudioType)
			{
				case WeatherConditionsTypeEnum.Rain:

					AudioController.Instance.StopRain();

					break;
				case WeatherConditionsTypeEnum.Storm:
					AudioController.Instance.StopSandStorm();
					break;
				case WeatherConditionsTypeEnum.Blizzard:
					AudioController.Instance.StopSnowStorm();
					break;
			}
		}

		#endregion

		#region Weather Physic Management

		void StartWeatherPhysics(float coef,float sidewayCoef,WeatherConditionsTypeEnum type)
		{
			isAddPhysicsCoef = true;
			currentPhysicsCoef = coef;
			currentPhysicsSidewayCoef = sidewayCoef;

            // Rain passes 0, which zeroes friction and grip and sets bounciness to 1. Every other
            // type scales by its StiffnesKoef.
            if (type == WeatherConditionsTypeEnum.Rain)
            {
				ApplyWeatherForPhysicsMaterial(0);
			}
            else
            {
				ApplyWeatherForPhysicsMaterial(coef);
			}
		}

		public void StopWeatherPhysics()
		{
			isAddPhysicsCoef = false;
			SetWeatherForPhysicsMaterialDefaultValue();
		}

		void ApplyWeatherForPhysicsMaterial(float coef)
		{
			foreach(PhysicMaterialSurface item in PhysicMaterialSurfaceList)
            {
				// Friction is scaled from the material's current value, so weather changes build
				// on each other. For example, 0.8 followed by 0.5 leaves 0.4 of the starting
				// friction. Grip, in contrast, is recomputed from DefaultStiffnes each time.
				item.PhysicMaterial.staticFriction *= coef;
				item.PhysicMaterial.dynamicFriction *= coef;
				item.Stiffnes = item.DefaultStiffnes * coef;
				item.PhysicMaterial.bounciness = 1 - coef;
            }
		}

		void SetWeatherForPhysicsMaterialDefaultValue(){
			foreach(PhysicMaterialSurface item in PhysicMaterialSurfaceList)
            {
				// Friction is reset to DefaultStiffnes rather than to the material's value before
				// the weather, so DefaultStiffnes must equal the wanted base friction.
				item.PhysicMaterial.staticFriction = item.DefaultStiffnes;
				item.PhysicMaterial.dynamicFriction = item.DefaultStiffnes;
				item.Stiffnes = item.DefaultStiffnes;
				item.PhysicMaterial.bounciness = 0;
            }
		}
		#endregion

        void OnDestroy()
		{
			// The materials are restored only if weather physics were applied, so they are left
			// untouched otherwise.
			if (isAddPhysicsCoef)
				StopWeatherPhysics();
		}
	}
}
