/*
 * Loads vehicle prefabs from Resources, caches them in a static dictionary keyed by name alone,
 * and spawns copies at a given pose; RelleaseAll empties the cache.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarFacotry {
    private const string PATH = "Prefabs/Vehicles/";
    private static Dictionary<string, GameObject> loadedCars = new Dictionary<string, GameObject>();
    public static GameObject LoadCar(string name, string path) {
        GameObject car = null;
        // A null cached by an earlier failed load is not returned, so the load is tried again.
        if (loadedCars.ContainsKey(name)) {
            car = loadedCars[name];
            if (car != null) {
                return car;
            }
        }
        // The path is not part of the key, so one name asked for under two paths returns whichever
        // prefab was cached first.
        path += name;
        car = Resources.Load(path) as GameObject;
        loadedCars[name] = car;
        if (car == null)
        {
            Debug.Log("LoadCar can not find:" + name);
        }
        return car;
    }
    public static GameObject CreateCar(string name, Vector3 position, Quaternion rotation) {
        GameObject car = LoadCar(name, PATH);
        if (car != null) {
            return GameObject.Instantiate(car, position, rotation) as GameObject;
        }
        return null;
    }
    public static void RelleaseAll() {
      
        // This only drops the references; nothing is unloaded here.
        loadedCars.Clear();
    }
}
