/*
 * An ECoS 2 station; all its behaviour comes from Platform2.Base.
 */
namespace BrilaTor.Models.CommandStations.Esu
{
    public class EsuECoS2 : Platform2.Base
    {
        public EsuECoS2(string address) : base(address)
        {
        }
    }
}
