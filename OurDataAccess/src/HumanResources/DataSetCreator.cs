using Dorvolor.DataTypes.DataClasses;

namespace OurDataAccess.HumanResources
{
    /// <summary>
    /// Placeholder class for future use.
    /// </summary>
    public class DataSetCreator
    {
        public DataSetCreator()
        {		
        }     
    }
}
