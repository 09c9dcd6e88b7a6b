using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using Xunit;
namespace KEdPcaevBD.Tests
{
    /// <summary>
    /// Drives KEdPcaev against the stand-in server hosted in-process on one loopback port; the
    /// tests of this class run one at a time, each with a host of its own.
    /// </summary>
    public class KEdPcaevTests : IDisposable
    {
        /// <summary>
        /// The host, Set_Appserver and ConexionesAbiertas all use this port, so the host cannot
        /// open if another process is already listening on it.
        /// </summary>
        private const int Puerto = 8531;
        /// <summary>
        /// Both texts must match those Servicio raises, since the tests expect them to arrive
        /// unchanged as COMException messages or as the login's error.
        /// </summary>
        private const string ErrorSesion = "La sesion no ha iniciado: llame ProgramLogin primero";
        private const string ErrorUsuario = "El usuario es requerido";
        /// <summary>
        /// Matches EjecutarSQL, LocalQuery, Procesar and Progreso, whose input is a plain object,
        /// so the four can be checked in one loop; Generic has no error out and is checked apart.
        /// </summary>
        private delegate int Llamada(object pDataIn, out object pDataOut, out string pStError);
        private ServiceHost host = AppServer.Program.AbrirHost(Puerto);
        private object datosLogin;
        private string errorLogin;

        public void Dispose()
        {
            // Abort tears the host down at once instead of waiting for the client sessions that
            // most tests leave open.
            this.host.Abort();
        }

        /// <summary>
        /// A KEdPcaev connected to the host; logged in as usuario, with the result esperado,
        /// unless usuario is null.
        /// </summary>
        private KEdPcaev Conectar(string usuario, int esperado = 0)
        {
            KEdPcaev kedpcaev = new KEdPcaev();
            kedpcaev.Set_Appserver("localhost", Puerto.ToString());
            if (usuario != null)
                Assert.Equal(esperado, kedpcaev.ProgramLogin(new object[] { usuario }, out this.datosLogin, out this.errorLogin));
            return kedpcaev;
        }

        /// <summary>
        /// Closes the host and opens a new one on the same port, as a lost connection is seen.
        /// </summary>
        private void ReiniciarHost()
        {
            this.host.Abort();
            // The new host starts new sessions with no user, so a client connected before has to
            // reconnect and log in again.
            this.host = AppServer.Program.AbrirHost(Puerto);
        }

        /// <summary>
        /// The client's connections to the host's port that are still established; those of the
        /// hosts of earlier tests were closed by the host.
        /// </summary>
        private static int ConexionesAbiertas()
        {
            // Filtering on the remote port counts only the client ends, since the host's accepted
            // ends have Puerto as their local port.
            return System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections()
                .Count(c => c.RemoteEndPoint.Port == Puerto && c.State == System.Net.NetworkInformation.TcpState.Established);
        }

        [Fact]
        public void ProgramLogin_inicia_la_sesion_del_usuario()
        {
            Conectar("ana");
            Assert.Equal(new object[] { "ana" }, this.datosLogin);
            Assert.Equal("", this.errorLogin);
        }

        [Fact]
        public void Las_llamadas_de_arreglos_devuelven_lo_que_el_servidor_calcula()
        {
            // The two-element input makes every echoing call return 2 and give back the same
            // array.
            KEdPcaev kedpcaev = Conectar("ana");
            object[] entrada = { "select 1", 7 };
            object datos;
            string error;
            Assert.Equal(2, kedpcaev.Generic(entrada, out datos));
            Assert.Equal(entrada, datos);
            foreach (Llamada llamada in new Llamada[] { kedpcaev.EjecutarSQL, kedpcaev.LocalQuery, kedpcaev.Procesar, kedpcaev.Progreso })
            {
                Assert.Equal(2, llamada(entrada, out datos, out error));
                Assert.Equal(entrada, datos);
                Assert.Equal("", error);
            }
            Assert.Equal(2, kedpcaev.GenerarRMT(entrada));
            kedpcaev.BuscarPathProgramaArreglo(new object[] { "nomina.exe" }, "-p", "A", "ana", out datos);
            Assert.Equal(new object[] { "nomina.exe", "-p", "A", "ana" }, datos);
        }

        [Fact]
        public void BuscarFechaServidor_devuelve_la_fecha_del_servidor()
        {
            DateTime antes = DateTime.Now.AddSeconds(-1);
            // Client and host share the machine's clock, so the server's DateTime.Now must fall
            // within a second either side of the call.
            Assert.InRange(Conectar("ana").BuscarFechaServidor(), antes, DateTime.Now.AddSeconds(1));
        }

        [Fact]
        public void ActualizarSalidas_y_AsignaEmpresa_requieren_login()
        {
            KEdPcaev kedpcaev = Conectar(null);
            Assert.Equal(ErrorSesion, Assert.Throws<COMException>(() => kedpcaev.ActualizarSalidas("NOM001")).Message);
            Assert.Equal(ErrorSesion, Assert.Throws<COMException>(() => kedpcaev.AsignaEmpresa(new object[] { "01" })).Message);
            kedpcaev.ProgramLogin(new object[] { "ana" }, out this.datosLogin, out this.errorLogin);
            kedpcaev.ActualizarSalidas("NOM001");
            kedpcaev.AsignaEmpresa(new object[] { "01" });
        }

        [Fact]
        public void Las_llamadas_Midas_llegan_al_proveedor()
        {
            KEdPcaev kedpcaev = Conectar("ana");
            object parametros = new object[] { "p1", 2 };
            object dueno = "dueno";
            int registros;
            int errores;
            Assert.Equal("empleados|select *|p1|2", kedpcaev.AS_GetRecords("empleados", 5, out registros, 0, "select *", ref parametros, ref dueno));
            Assert.Equal(5, registros);
            Assert.Equal("", parametros);
            Assert.Equal(DBNull.Value, kedpcaev.AS_ApplyUpdates("nomina", "delta", -1, out errores, ref dueno));
            Assert.Equal(0, errores);
            Assert.Equal("cargos|a|b", kedpcaev.AS_DataRequest("cargos", new object[] { "a", "b" }));
            Assert.Equal("empleados|dueno", kedpcaev.AS_GetParams("empleados", ref dueno));
            Assert.Equal("empleados|fila|3|dueno", kedpcaev.AS_RowRequest("empleados", "fila", 3, ref dueno));
            kedpcaev.AS_Execute("areas", "delete from areas", ref parametros, ref dueno);
            Assert.Equal("dueno", dueno);
            // Providers are listed in order of first use; empleados, used again by AS_GetParams
            // and AS_RowRequest, is recorded once.
            Assert.Equal("empleados,nomina,cargos,areas", kedpcaev.AS_GetProviderNames());
        }

        [Fact]
        public void DBNull_se_envia_como_texto_vacio()
        {
            KEdPcaev kedpcaev = Conectar("ana");
            object parametros = DBNull.Value;
            object dueno = null;
            object datos;
            int registros;
            // The expected text is the provider, then an empty command text and empty parameters.
            Assert.Equal("empleados||", kedpcaev.AS_GetRecords("empleados", 1, out registros, 0, null, ref parametros, ref dueno));
            Assert.Equal("", parametros);
            Assert.Equal("cargos|", kedpcaev.AS_DataRequest("cargos", DBNull.Value));
            // DBNull is expected to arrive as a one-element array holding "", so the echo returns
            // 1.
            Assert.Equal(1, kedpcaev.Generic(DBNull.Value, out datos));
            Assert.Equal(new object[] { "" }, datos);
        }

        [Fact]
        public void Login_rechazado_y_entrada_que_no_es_arreglo()
        {
            Conectar("", 1);
            Assert.Null(this.datosLogin);
            Assert.Equal(ErrorUsuario, this.errorLogin);
            // GenerarRMT given a string rather than an array is expected to fail with a
            // COMException.
            Assert.Throws<COMException>(() => Conectar("ana").GenerarRMT("x"));
        }

        [Fact]
        public void EjecutarSQL_reconecta_y_repite_el_login()
        {
            KEdPcaev kedpcaev = Conectar("ana");
            ReiniciarHost();
            object datos;
            string error;
            // A result of 1 means the call reached a logged-in session after the restart, so
            // reconnection with the repeated login of "ana" is expected.
            Assert.Equal(1, kedpcaev.EjecutarSQL(new object[] { "select 1" }, out datos, out error));
            Assert.Equal(new object[] { "select 1" }, datos);
        }

        [Fact]
        public void Reconexion_con_login_rechazado_lanza_el_error_del_login()
        {
            KEdPcaev kedpcaev = Conectar("ana");
            // Rejected by the server, whose session keeps "ana"; the reconnect is expected to
            // repeat this latest login and fail with its error.
            kedpcaev.ProgramLogin(new object[] { "" }, out this.datosLogin, out this.errorLogin);
            ReiniciarHost();
            object datos;
            string error;
            Assert.Equal(ErrorUsuario, Assert.Throws<COMException>(() => kedpcaev.EjecutarSQL(new object[] { "select 1" }, out datos, out error)).Message);
        }

        [Fact]
        public void Set_Appserver_y_Dispose_cierran_el_canal()
        {
            KEdPcaev kedpcaev = Conectar("ana");
            kedpcaev.Set_Appserver("localhost", Puerto.ToString());
            // After the second Set_Appserver only one connection to the port may remain
            // established.
            Assert.Equal(1, ConexionesAbiertas());
            kedpcaev.Dispose();
            object datos;
            Assert.Throws<COMException>(() => kedpcaev.Generic(new object[] { "x" }, out datos));
        }
    }
}
