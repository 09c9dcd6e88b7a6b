// Stand-in for the application server: the service behind IKEdPcaevWCF, one instance a session.
// Every answer is computed from the request; nothing is read from a database.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using KEdPcaevBD.ServiceReference;
namespace AppServer
{
    /// <summary>
    /// Answers each call of the session once ProgramLogin has named a user; before that every
    /// other call raises a fault.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class Servicio : IKEdPcaevWCF
    {
        private string usuario;
        private List<string> proveedores = new List<string>();

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            string user = (pDataIN != null && pDataIN.Length > 0) ? pDataIN[0] as string : null;
            if (string.IsNullOrEmpty(user))
            {
                pDataOUT = null;
                pStError = "El usuario es requerido";
                return 1;
            }
            this.usuario = user;
            pDataOUT = new object[] { user };
            pStError = "";
            return 0;
        }

        /// <summary>
        /// Raises a fault when the session has not logged in, and records the provider named by a
        /// Midas call.
        /// </summary>
        private void ValidarSesion(string ProviderName = null)
        {
            if (this.usuario == null)
                throw new FaultException("La sesion no ha iniciado: llame ProgramLogin primero");
            if (ProviderName != null && !this.proveedores.Contains(ProviderName))
                this.proveedores.Add(ProviderName);
        }

        /// <summary>
        /// The answer of the calls that echo their input: the array as received, and its length.
        /// </summary>
        private int Eco(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            ValidarSesion();
            pDataOut = pDataIn;
            pStError = "";
            return pDataIn.Length;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            string pStError;
            return Eco(pDataIN, out pDataOUT, out pStError);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            return Eco(pDataIN, out pDataOUT, out pStError);
        }

        public int LocalQuery(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Eco(pDataIn, out pDataOut, out pStError);
        }

        public int Procesar(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Eco(pDataIn, out pDataOut, out pStError);
        }

        public int Progreso(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Eco(pDataIn, out pDataOut, out pStError);
        }

        public int GenerarRMT(object[] pDataIN)
        {
            ValidarSesion();
            return pDataIN.Length;
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            ValidarSesion();
            List<object> salida = new List<object>(pArrPrograma);
            salida.AddRange(new object[] { pStParams, pStTipUsua, pStCodUsua });
            pDataOUT = salida.ToArray();
        }

        public DateTime BuscarFechaServidor()
        {
            ValidarSesion();
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            ValidarSesion();
            Console.WriteLine("ActualizarSalidas " + pStCodProg);
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            ValidarSesion();
            Console.WriteLine("AsignaEmpresa " + string.Join(", ", pDataIN));
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            ValidarSesion(ProviderName);
            Console.WriteLine("AS_Execute " + string.Join(", ", ProviderName, CommandText, Params, OwnerData));
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            ValidarSesion(ProviderName);
            RecsOut = Count;
            return ProviderName + "|" + CommandText + "|" + string.Join("|", Params);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            ValidarSesion(ProviderName);
            return string.Join("|", ProviderName, OwnerData);
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            ValidarSesion(ProviderName);
            return string.Join("|", ProviderName, Row, RequestType, OwnerData);
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            ValidarSesion(ProviderName);
            return ProviderName + "|" + string.Join("|", Data);
        }

        public object AS_GetProviderNames()
        {
            ValidarSesion();
            return string.Join(",", this.proveedores);
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            ValidarSesion(ProviderName);
            ErrorCount = 0;
            return null;
        }
    }
}
