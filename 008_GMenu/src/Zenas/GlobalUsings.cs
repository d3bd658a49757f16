// Zenas.ClassLib and Evrenor.ClassLib are one utility library under two names: its types are written once, in
// Zenas.ClassLib, and the files that import Evrenor.ClassLib reach the same types through these global imports.
global using Zenas.ClassLib;
global using Zenas.ClassLib.Others;
global using Zenas.ClassLib.Service;
global using EnumExtender = Zenas.ClassLib.EnumExtender;
