/*
 * Abstract base component that, when it wakes, loads a GameObject prefab from Resources by the
 * name in setupPrefabName. Subclasses that override Awake can then read setupPrefab.
 */
using System;
using UnityEngine;

public abstract class BaseSnake : MonoBehaviour
{

    #region Fields

    public string setupPrefabName;
    
    internal GameObject setupPrefab;
    internal GameObject setupObject;

    #endregion // Fields

    #region Methods

    public virtual void Awake()
    {
        
            // Only a name equal to string.Empty skips the load, and setupPrefab then keeps its
            // prior value.
            if (setupPrefabName != string.Empty)
            {
                try
                {

                    // The as cast gives null when the asset is not a GameObject, and the catch
                    // also leaves null if the load throws.
                    setupPrefab = Resources.Load(setupPrefabName) as GameObject;                  
                   
                }
                catch (Exception)
                {

                    setupPrefab = null;
                 
                }
            }

        
        
    }

    #endregion
}
