/*
 * Exposes a sessionful WCF service to COM clients. Each public method casts its VARIANT-style
 * arguments to the shapes IKEdPcaevWCF expects, forwards the call over the channel held in com,
 * and turns failures into COMException. Set_Appserver must run first because it builds the
 * channel. ProgramLogin records its request so that InicializaServer can rebuild the channel and
 * log in again with the same data. Some methods answer a lost connection, and some also a timeout,
 * by reconnecting and repeating the call once; the rest report it, either as a COMException or, in
 * ProgramLogin and Procesar, as a zero result with error text.
 */
using System;
using System.Runtime.InteropServices;
using KEdPcaevBD.ServiceReference;
namespace KEdPcaevBD
{
    /// <summary>
    /// AutoDual generates a class interface that exposes every public member, including the
    /// Midas.IAppServer ones, to early- and late-bound COM callers. The ProgId lets those callers
    /// create the object by name.
    /// </summary>
    [Guid("96154B19-435E-45DA-87AD-07069072DDC7")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("KEdPcaevBD.KEdPcaev")]
    public class KEdPcaev : IKEdPcaev, Midas.IAppServer, IDisposable
    {
        #region Variables
        /// <summary>
        /// Null until Set_Appserver runs, and replaced on every reconnect. The contract requires a
        /// session, so a new channel starts a new server session, which is why InicializaServer
        /// logs in again after building one.
        /// </summary>
        private IKEdPcaevWCF com;
        /// <summary>
        /// Appended to the exception type name when a timeout, or in some methods a lost
        /// connection, is reported; it asks the user to log in again after inactivity.
        /// </summary>
        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        /// <summary>
        /// The last request passed to ProgramLogin; InicializaServer replays it to log in on a new
        /// channel.
        /// </summary>
        private object g_data_in;
        /// <summary>
        /// This field and g_Txterror receive the replayed login's outputs. Only g_Txterror is read,
        /// as the message of the exception thrown when the replay returns 1.
        /// </summary>
        private object g_data_out;
        private string g_Txterror;
        /// <summary>
        /// Set_Appserver stores this and g_port so that InicializaServer can rebuild the channel to
        /// the same endpoint.
        /// </summary>
        private string g_host;
        private string g_port;
        #endregion
        #region AppServer
        /// <summary>
        /// A null result from the service becomes DBNull.Value, which COM interop hands back as a
        /// null VARIANT rather than an empty one.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object lobjDataReturn= com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (lobjDataReturn == null) { return DBNull.Value; }
                return lobjDataReturn;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                InicializaServer();
                object lobjDataReturn = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (lobjDataReturn == null) { return DBNull.Value; }
                return lobjDataReturn;
            }
            catch (System.TimeoutException e)
            {
                InicializaServer();
                object lobjDataReturn = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (lobjDataReturn == null) { return DBNull.Value; }
                return lobjDataReturn;
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// The contract takes Params as object[], so a scalar is wrapped. For example, Params = 5
        /// gives arrParams = {5}, and DBNull first becomes "" and then {""}.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            // A null command text is sent as an empty string.
            if (CommandText == null)
            {
                CommandText = "";
            }
            if (Params is DBNull)
            {
                Params = "";
            }
            object[] arrParams;
            if ((Params is object[]) && !(Params is DBNull))
            {
                arrParams = (object[])Params;
            }
            else
            {
                arrParams = new object[1] { Params };
            }
            try
            {
                object lobjDataReturn = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParams, ref OwnerData);
                // The caller's ref Params comes back as an empty string. Whatever the service
                // wrote into arrParams is not copied back.
                Params = "";
                return lobjDataReturn;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                InicializaServer();
                object lobjDataReturn = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParams, ref OwnerData);
                Params = "";
                return lobjDataReturn;
            }
            catch (System.TimeoutException e)
            {
                InicializaServer();
                object lobjDataReturn = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParams, ref OwnerData);
                Params = "";
                return lobjDataReturn;
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Any value other than DBNull must already be an object[]. The cast sits before the try
        /// block, so an InvalidCastException reaches the caller unwrapped. DBNull is sent as {""}.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] arrData;
            if (!(Data is DBNull))
            {
                arrData = (object[])Data;
            }
            else
            {
                arrData = new object[1] { "" };
            }
            try
            {
                return com.AS_DataRequest(ProviderName, arrData);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, arrData);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Params and OwnerData are passed by reference so the service's changes reach the caller.
        /// Unlike the other AS_ methods, a lost connection here is reported and not retried.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
        #endregion
        /// <summary>
        /// Returns the service's result code, and InicializaServer treats a code of 1 as a failed
        /// login. A fault or any other unexpected error is thrown as a COMException carrying only
        /// the message.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                // Saved before the call, so even a failed attempt becomes the request that
                // InicializaServer replays.
                this.g_data_in = p_data_in;
                // The input must be an object[]; any other value fails here and goes out through
                // the last catch.
                object[] objRequest = (object[])p_data_in;
                object[] objResult;
                int iCom = com.ProgramLogin(objRequest, out objResult, out p_txtError);
                p_data_out = objResult;
                return iCom;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                p_data_out = 0;
                p_txtError = e.Message;
                return 0;
            }
            catch (System.TimeoutException e)
            {
                p_data_out = 0;
                p_txtError = e.Message;
                return 0;
            }
            catch (Exception e)
            {
                throw new COMException(e.Message);
            }
        }

        /// <summary>
        /// DBNull input is sent as {""}. Any other value must be an object[], and that cast happens
        /// before the try block. Neither a lost connection nor a timeout is retried; both are
        /// reported with the session message.
        /// </summary>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] arrParams;
            if (pDataIN is DBNull)
            {
                arrParams = new object[1] { "" };
            }
            else
            {
                arrParams = (object[])pDataIN;
            }
            try
            {
                object[] objResult;
                int iCom = com.Generic(arrParams, out objResult);
                pDataOUT = objResult;
                return iCom;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Returns the DateTime that the service reports. Every failure surfaces as a COMException,
        /// and none is retried.
        /// </summary>
        public System.DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// Sends the code string unchanged. From here through AsignaEmpresa, every failure is
        /// thrown as a COMException without reconnecting.
        /// </summary>
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// pArrPrograma must be an object[]. The typed array that the service returns is handed
        /// back boxed in pDataOUT.
        /// </summary>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] arrPrograma = (object[])pArrPrograma;
                object[] objResult;
                com.BuscarPathProgramaArreglo(arrPrograma, pStParams, pStTipUsua, pStCodUsua, out objResult);
                pDataOUT = objResult;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// Returns the service's integer result unchanged; the input must be an object[].
        /// </summary>
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] arrParams = (object[])pDataIN;
                int iCom = com.GenerarRMT(arrParams);
                return iCom;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// Nothing comes back on success, so an exception is the only feedback the caller gets.
        /// </summary>
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] arrParams = (object[])pDataIN;
                com.AsignaEmpresa(arrParams);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// On a lost connection or a timeout the method reconnects, recasts pDataIN and repeats the
        /// call once. The retry is not guarded, so a second failure propagates unwrapped.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] arrParams = (object[])pDataIN;
                object[] objResult;
                int iCom = com.EjecutarSQL(arrParams, out objResult, out pStError);
                pDataOUT = objResult;
                return iCom;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                InicializaServer();
                object[] arrParams = (object[])pDataIN;
                object[] objResult;
                int iCom = com.EjecutarSQL(arrParams, out objResult, out pStError);
                pDataOUT = objResult;
                return iCom;
            }
            catch (System.TimeoutException e)
            {
                InicializaServer();
                object[] arrParams = (object[])pDataIN;
                object[] objResult;
                int iCom = com.EjecutarSQL(arrParams, out objResult, out pStError);
                pDataOUT = objResult;
                return iCom;
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// Unlike EjecutarSQL, failures here are not retried. A lost connection and a timeout are
        /// both reported with the session message.
        /// </summary>
        public int LocalQuery(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] arrParams = (object[])pDataIn;
                object[] objResult;
                int iCom = com.LocalQuery(arrParams, out objResult, out pStError);
                pDataOut = objResult;
                return iCom;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// A lost connection or a timeout returns 0, with the exception message in pStError and
        /// pDataOut set to 0, as in ProgramLogin, rather than throwing.
        /// </summary>
        public int Procesar(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] arrParams = (object[])pDataIn;
                object[] objResult;
                int iCom = com.Procesar(arrParams, out objResult, out pStError);
                pDataOut = objResult;
                return iCom;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                pDataOut = 0;
                pStError = e.Message;
                return 0;
            }
            catch (System.TimeoutException e)
            {
                pDataOut = 0;
                pStError = e.Message;
                return 0;
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// Follows EjecutarSQL: it reconnects and repeats the call once on a lost connection or a
        /// timeout, and the retry itself is unguarded.
        /// </summary>
        public int Progreso(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] arrParams = (object[])pDataIn;
                object[] objResult;
                int iCom = com.Progreso(arrParams, out objResult, out pStError);
                pDataOut = objResult;
                return iCom;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                InicializaServer();
                object[] arrParams = (object[])pDataIn;
                object[] objResult;
                int iCom = com.Progreso(arrParams, out objResult, out pStError);
                pDataOut = objResult;
                return iCom;
            }
            catch (System.TimeoutException e)
            {
                InicializaServer();
                object[] arrParams = (object[])pDataIn;
                object[] objResult;
                int iCom = com.Progreso(arrParams, out objResult, out pStError);
                pDataOut = objResult;
                return iCom;
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        /// <summary>
        /// Rebuilds the channel from the stored host and port, then replays the stored login
        /// request on it. A result of 1 is thrown with the service's error text. Any other result,
        /// including ProgramLogin's 0 after a connection failure, lets the calling method go on to
        /// its retry. This relies on Set_Appserver and ProgramLogin having run earlier.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(this.g_host, this.g_port);
            if (this.ProgramLogin(this.g_data_in, out this.g_data_out, out this.g_Txterror) == 1)
                throw new COMException(this.g_Txterror);
        }

        /// <summary>
        /// The endpoint is stored first so that InicializaServer can reuse it. WCF channel proxies
        /// implement IClientChannel, and Abort, unlike Close, neither waits on a faulted channel
        /// nor throws from it.
        /// </summary>
        public void Set_Appserver(string host, string port)
        {
            this.g_host = host;
            this.g_port = port;
            // Aborts the previous channel, often faulted, so that its connection is released.
            if (this.com != null)
                ((System.ServiceModel.IClientChannel)this.com).Abort();
            // Every later call goes through this new channel.
            this.com = new KactusDiscovery.ServiceWrapper<IKEdPcaevWCF>(host, port).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Close throws on a faulted WCF channel, so a faulted channel is aborted and a healthy one
        /// is closed gracefully. If Set_Appserver never ran, com is null and nothing happens.
        /// </summary>
        public void Dispose()
        {
            if (this.com != null)
            {
                System.ServiceModel.IClientChannel channel = (System.ServiceModel.IClientChannel)this.com;
                if (channel.State == System.ServiceModel.CommunicationState.Faulted)
                    channel.Abort();
                else
                    channel.Close();
            }
        }
    }
}
