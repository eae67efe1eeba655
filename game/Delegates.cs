// The handler types the adapters wrap: each takes one value and returns nothing.
public delegate void VectorHandler(UnityEngine.Vector3 force);
public delegate void VectorListener(UnityEngine.Vector3 force);
public delegate void GameObjectHandler(UnityEngine.GameObject obj);
public delegate void GameObjectListener(UnityEngine.GameObject obj);
