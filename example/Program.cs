/*
 * Prints the version CliClass reads from the file named in args[0].
 */
using System;
using IOUtilsWrapper;

Console.WriteLine( new CliClass().GetVersion( args[0] ) );
