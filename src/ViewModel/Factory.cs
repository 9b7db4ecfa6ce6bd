/*
 * Holds one shared Factory, created at type initialization and reachable through the Instance
 * property.
 */
using FuzzyDALREBEX.Model;

namespace FuzzyDALREBEX.ViewModel
{
    public sealed class Factory
    {
        public static readonly Factory instance = new Factory();

        private Factory()
        {
        }

        public static Factory Instance
        {
            get { return instance; }
        }
    }
}
