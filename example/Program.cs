using System;

// Builds the scene, then one frame and one screen for each command read from standard input.
Scena.Zbuduj();
Console.Write(Scena.Ekran());
string linia;
while ((linia = Console.ReadLine()) != null)
{
    Scena.Wykonaj(linia);
    Console.Write(Scena.Ekran());
}
