/*
 * Parses a tab-separated table into ConfigData, turning each data row into a cost entry and a give
 * entry that share the row's name. The first row is treated as a header and skipped, and so is any
 * row whose first cell is empty. Missing or empty numeric cells become 0 through getInt.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
public class ConfigParser : MonoBehaviour {

// @colomn 0: type string
// @colomn 1: type int
// @colomn 2: type int
// @colomn 3: type int
// @colomn 4: type int
// @colomn 5: type int
// @colomn 6: type int
// @colomn 7: type int
// @colomn 8: type int
// @colomn 9: type int
// @colomn 10: type int
// @colomn 11: type int
// @colomn 12: type int
// @colomn 13: type int

	static public ConfigData GetConfigData(string input)
	{
		List<string> rows = input.Split('\n').ToList<string>() ;
     	
        ConfigData configData = new ConfigData();
        configData.costs = new ODActionResourcesData();
        configData.costs.actions_resources = new List<ODActionResources>();
        
        configData.gives = new ODActionResourcesData();
        configData.gives.actions_resources = new List<ODActionResources>();


     	// Starts at 1, so row 0 is never parsed; the empty row left by a trailing newline is
     	// skipped by the check below.
     	for(int i = 1; i != rows.Count; i++)
		{
			string row =  rows[i];

         	// Every row that is not skipped must have at least 14 cells, because indexes 1 to 13
         	// are read directly.
         	List<string> cols = row.Split('\t').ToList<string>();

         	if(string.IsNullOrEmpty(cols[0]))
         		continue;
            
      {
         // Cost entry: columns 1 to 9 fill humorist, worker, wizard, fireman, food, wood, stone,
         // gem and time, in that order.
         ODActionResources d = new ODActionResources();
         
         d.name = cols[0]; 
         	        
         d.humorist = getInt(cols[1], 0); 
         	        
         d.worker = getInt(cols[2], 0); 
         	        
         d.wizard = getInt(cols[3], 0); 
         	        
         d.fireman = getInt(cols[4], 0); 
         	        
         d.food = getInt(cols[5], 0); 
         	        
         d.wood = getInt(cols[6], 0); 
         	        
         d.stone = getInt(cols[7], 0); 
         	        
         d.gem = getInt(cols[8], 0); 
         	        
         d.time = getInt(cols[9], 0); 
         configData.costs.actions_resources.Add(d);
}	        
      {
         // Give entry: reuses the row name, takes food, wood, stone and gem from columns 10 to 13,
         // and leaves its other fields at their defaults.
         ODActionResources d = new ODActionResources();
         
         d.name = cols[0]; 
         	        
         d.food = getInt(cols[10], 0); 
         	        
         d.wood = getInt(cols[11], 0); 
         	        
         d.stone = getInt(cols[12], 0); 
         	        
         d.gem = getInt(cols[13], 0); 
         configData.gives.actions_resources.Add(d);
}	         			
		}


        return configData;
   }
         /// <summary>
         /// Null or empty text returns defaultVal and "12" returns 12. Text that TryParse rejects
         /// returns 0, which matches the default that every caller here passes.
         /// </summary>
         private static int getInt(string str, int defaultVal = 0)
         {
            int result = defaultVal;
            
            if(!string.IsNullOrEmpty(str))
            {
               if(!int.TryParse(str, out result))
               {
               }
            
            }
            return result;
         }
    }
}
