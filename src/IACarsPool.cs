/*
 * Creates pCant AI cars under one "IACarPool" parent by instantiating the PrefabsList AI prefabs
 * in turn, repeating the list until the count is reached. getIACar hands out inactive cars
 * round-robin, and setIsActive(false) on a car makes it available again.
 */
using UnityEngine;

public class IACarsPool {
    private GameObject[] pool;
    
    private int CantAutos;
    private int AutSelect;

    	
    public IACarsPool (int pCant)
	{
        GameObject poolManager = new GameObject();
        poolManager.name = "IACarPool";
        pool = new GameObject[pCant];
        int conteo = 0;
        CantAutos = pCant;
        while(conteo < pCant)
        {
            foreach (GameObject auto in GameObject.FindWithTag("PrefabsList").GetComponent<PrefabsList>().getIACarsList())
            {
                if(conteo < pCant)
                {
                    pool[conteo] = (GameObject)GameObject.Instantiate(auto,new Vector3(0,0,0),Quaternion.identity);
                    pool[conteo].transform.parent = poolManager.transform;
                
                }
                conteo++;
            }
        }
	}
	/// <summary>
	/// The cursor advances past every car checked, spreading successive calls across the pool. At
	/// the end of the pool it recurses once to restart from 0, and it returns null when a full pass
	/// after wrapping finds every car active.
	/// </summary>
	public GameObject getIACar()
	{
		bool paso = false;
		if(AutSelect == CantAutos)
		{
			AutSelect = 0;
			paso = true;
		}
		for(int i = AutSelect; i < CantAutos;i ++)
		{
			AutSelect++;
			if(!(pool[i].GetComponent<IACarController>().getIsActive()))
			{
				return pool[i];
			}
		}
		if(paso)
		{
			Debug.Log("entro a paso");return null;
		}
		return getIACar();
	}
    public void init()
    {
        foreach(var item in pool)
        {
            item.GetComponent<IACarController>().setIsActive(false);
            item.transform.position = new Vector3(0,0,0);
            item.transform.rotation = Quaternion.identity;
        }
    }
    public int cantIACarActive()
    {
        int conteo = 0;
        foreach(var item in pool)
        {
            if(item.GetComponent<IACarController>().getIsActive())
            {
                conteo++;
            }
        }
        return conteo;
    }
}
