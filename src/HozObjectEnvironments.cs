/*
 * For one user, builds a list holding one HozObjectEnvironment per element that the access call
 * returns under the code ELEMENT.HOZ. The same data context is passed to each environment.
 */
using System.Collections.Generic;
using System.Linq;

namespace Navigator.Brivetia.Services.FuelFunctions
{
    public class HozObjectEnvironments
    {
        public List<HozObjectEnvironment> theHozObjects;

        public HozObjectEnvironments(GlobeDataContext GlobeDB, string UserName)
        {
            theHozObjects = new List<HozObjectEnvironment>();
            // Rows without an element ID are skipped, so that Value cannot throw below.
            IQueryable<Access_SelectEntitiesByCodeExtResult> iqAccesses = GlobeDB.Access_SelectEntitiesByCodeExt(UserName, "ELEMENT.HOZ").Where(r => r.EnableElement_ID.HasValue == true);
            foreach (Access_SelectEntitiesByCodeExtResult theAccess in iqAccesses)
            {
                // Environments follow the query's row order with no deduplication, so a repeated
                // element ID yields a repeated environment. A user with no rows gets an empty
                // list.
                theHozObjects.Add(new HozObjectEnvironment(GlobeDB, theAccess.EnableElement_ID.Value, UserName));
            }
        }

    }
}
