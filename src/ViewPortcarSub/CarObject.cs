/*
 * Builds one preview car as a node chain: a root tilted 14 degrees and turned 180, a RotationNode
 * child at scale 220 carrying a RotationCar, and the car model loaded from Resources beneath it
 * only while visible. Create sets up the nodes that every other method uses. Visible(true) loads
 * the model once, Visible(false) destroys it, and Release destroys both model and root.
 */
using System;
using UnityEngine;

namespace ViewPortcarSub
{
	public class CarObject
	{
		protected bool m_IsVisible;
		protected CarDynamicData m_CarData;

		private GameObject m_RootNode;
		private GameObject m_RotationNode;
		
		protected Transform m_Parents;
	
		private GameObject m_CarRenderObject;
	
		public CarObject()
		{}
	
		public GameObject rootNode { get { return m_RootNode; } }
		public CarDynamicData carData { get { return m_CarData; } }
		public string carName { get { return m_CarData.carName; } }
	
		public void Create(Transform Parents, CarDynamicData carData)
		{
			m_Parents = Parents;
			m_CarData = carData;
		
			m_RootNode = new GameObject("ViewPortCar CarObject RootNode");

			Transform rootNodeTransform = m_RootNode.transform;
		
			rootNodeTransform.parent = m_Parents;
			rootNodeTransform.localScale = Vector3.one;
		
			rootNodeTransform.localPosition = new Vector3(0f, 0f, 0f);
			rootNodeTransform.localRotation = Quaternion.Euler(new Vector3(14f, 180f, 0f));
		
			m_RotationNode = new GameObject();
			m_RotationNode.name = "RotationNode";

			RotationCar rotationCar = m_RotationNode.AddComponent<RotationCar>();
			rotationCar.rotation = 60f;

			Transform rotationNodeTransform = m_RotationNode.transform;
		
			rotationNodeTransform.parent = rootNodeTransform;
			rotationNodeTransform.localScale = new Vector3(220f, 220f, 220f);

			rotationNodeTransform.localPosition = new Vector3(0f,-20f, 0f);
			rotationNodeTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		
			// The root starts inactive and appears only through Visible(true).
			NGUITools.SetActive(m_RootNode, false);
		}
	
		public void Visible( bool visible )
		{
			m_IsVisible = visible;
		
			NGUITools.SetActive(m_RootNode, m_IsVisible);
		
			if( m_IsVisible ) _MakeRenderObject();
			else _ReleaseRenderObject();
		}
	
		public void InitPosition()
		{
			m_RootNode.transform.localPosition = new Vector3(0f, 0f, 0.5f);
		}
	
		/// <summary>
		/// Only a visible car is rebuilt; the model is destroyed and reloaded so the current class
		/// type picks the prefab again.
		/// </summary>
		public void RebuildModel()
		{
			if( !m_IsVisible ) return;
			_ReleaseRenderObject();
			_MakeRenderObject();
		}
	
		/// <summary>
		/// For car name A and a class type named B the path is Car/A/Player_A_B.
		/// </summary>
		private string _MakeCarPrefabFullPath(string carName, CRSystem.eCarClassType classType)
		{
			string __path = "Car/" + carName + "/";
			string __name = "Player_" + carName + "_" + classType.ToString();
			string __fullName = __path + __name;
			
			return __fullName;
		}
	
		private void _MakeRenderObject()
		{
			// Keeps at most one model per car across repeated Visible(true) calls.
			if (m_CarRenderObject != null) return;

			string __path = _MakeCarPrefabFullPath(m_CarData.carName, carData.userCarClassType);
			GameObject __prefabObject = (GameObject)Resources.Load(__path);

			m_CarRenderObject = UnityEngine.Object.Instantiate(__prefabObject) as GameObject;

			Transform __trans = m_CarRenderObject.transform;

			__trans.parent = m_RotationNode.transform;
			__trans.localPosition = new Vector3(0f, 0f, 0.5f);
			__trans.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			__trans.localRotation = Quaternion.identity;

			CRSystem.SetLayer(m_CarRenderObject, "UI");

			// In robot cars, every child linker flagged isAddedRobot is deactivated in the
			// preview.
			if( m_CarData.isRobot )
			{
				CarDataLinker[] robots = m_CarRenderObject.GetComponentsInChildren<CarDataLinker>();
			
				if( robots == null ) return;
				if( robots.Length <= 0 ) return;
			
				foreach( CarDataLinker robot in robots )
				{
					if( robot.isAddedRobot == false ) continue;
					NGUITools.SetActive(robot.gameObject, false);
				}
			}
		}

		private void _ReleaseRenderObject()
		{
			if (m_CarRenderObject == null) return;
			// Destroyed at once, so a rebuild never has the old and new model present together.
			UnityEngine.Object.DestroyImmediate(m_CarRenderObject);
		
			m_CarRenderObject = null;
		}
		
		/// <summary>
		/// After this the car data is gone, so carName must not be read again.
		/// </summary>
		public void Release()
		{
			_ReleaseRenderObject();
		
			m_CarData = null;
			if( rootNode != false ) UnityEngine.Object.DestroyObject(m_RootNode);
		
			m_RotationNode = null;
		
			m_Parents = null;
			m_CarRenderObject = null;
		}
	}
}
