/*
 * Creates a Program instance and writes its public field's starting value, 3, to the console.
 */
using System;

namespace TestFiles_CS
{
    class Program
    {
        public int aPublicDataMember = 3;

        static void Main(string[] args)
        {
            Program myProgram = new Program();
            Console.Write("\n  aPublicDataMember = {0}\n", myProgram.aPublicDataMember);

        }
    }
}
