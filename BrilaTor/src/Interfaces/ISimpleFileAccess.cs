/*
 * Contract with an asynchronous text read and a synchronous text write.
 */
using System;
using System.Threading.Tasks;

namespace BrilaTor.Interfaces
{
    public interface ISimpleFileAccess
    {
        Task<String> OpenFile();
        void SaveFile(String data);

    }
}
