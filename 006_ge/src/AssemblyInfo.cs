// The tests (tests/Tests.csproj) reach the front end's internal classes.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
