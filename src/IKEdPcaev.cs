/*
 * Declares the COM-visible contract that COM clients call on KEdPcaev. Most members take or return
 * plain object values, which arrive as VARIANTs, and the implementation casts them to the object[]
 * arrays that the WCF service contract expects.
 */
using System;
using System.Runtime.InteropServices;
using KEdPcaevBD.ServiceReference;
namespace KEdPcaevBD
{
    /// <summary>
    /// The fixed Guid gives the interface a stable identity, so registered COM clients keep binding
    /// to it after a rebuild.
    /// </summary>
    [Guid("9B7B2BA2-E953-4C5B-A9DC-218900E04355")]
    [ComVisible(true)]
    public interface IKEdPcaev 
    {
        void Set_Appserver(string host, string port);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        int LocalQuery(object pDataIn, out object pDataOut, out string pStError);
        int Procesar(object pDataIn, out object pDataOut, out string pStError);
        int Progreso(object pDataIn, out object pDataOut, out string pStError);
    }
}
