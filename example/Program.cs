using System;
using KEdPcaevBD;
namespace Example
{
    /// <summary>
    /// Does what the COM caller does: connects, logs in, then calls Generic, BuscarFechaServidor
    /// and EjecutarSQL. Arguments: host port user sql.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            KEdPcaev kedpcaev = new KEdPcaev();
            kedpcaev.Set_Appserver(args[0], args[1]);
            object datos;
            string error;
            int resultado = kedpcaev.ProgramLogin(new object[] { args[2] }, out datos, out error);
            Console.WriteLine("ProgramLogin: " + resultado + " " + Texto(datos) + " " + error);
            if (resultado == 0)
            {
                resultado = kedpcaev.Generic(new object[] { args[2], args[3] }, out datos);
                Console.WriteLine("Generic: " + resultado + " " + Texto(datos));
                Console.WriteLine("BuscarFechaServidor: " + kedpcaev.BuscarFechaServidor());
                resultado = kedpcaev.EjecutarSQL(new object[] { args[3] }, out datos, out error);
                Console.WriteLine("EjecutarSQL: " + resultado + " " + Texto(datos) + " " + error);
            }
            kedpcaev.Dispose();
        }

        /// <summary>
        /// The elements of an out array, or the value itself when it is not an array.
        /// </summary>
        private static string Texto(object datos)
        {
            object[] arreglo = datos as object[];
            return arreglo == null ? Convert.ToString(datos) : "[" + string.Join(", ", arreglo) + "]";
        }
    }
}
