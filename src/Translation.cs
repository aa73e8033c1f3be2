/*
 * Holds the interface texts in English and Spanish under fixed integer keys and returns the one
 * for the current Settings.Language. The table is built on the first TransLate call and kept in a
 * static field. Any language code other than "en" selects Spanish. TXT applies the same rule to a
 * pair the caller passes in directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One English and Spanish pair. The language is chosen each time GetLanguageText runs, so a
/// language change applies only to later lookups.
/// </summary>
public struct LanguageTexts
{
    public string en;
    public string sp;

    public LanguageTexts(string english, string spanish)
    {
        en = english;
        sp = spanish;
    }

    public string GetLanguageText()
    {
        // Exact, case-sensitive compare: "en" gives English, and any other value, null included,
        // gives Spanish.
        if (Settings.Language == "en")
        {
            return en;
        }
        else
        {
            return sp;
        }

    }
}

public class Translater : MonoBehaviour
{
    /// <summary>
    /// Maps a key to its text pair. The keys are the contract with callers, so renumbering an entry
    /// changes what every caller passing that number shows.
    /// </summary>
    private static Dictionary<int, LanguageTexts> textList;

    /// <summary>
    /// Replaces the whole table on each call. Either TransLate also runs it when the table is still
    /// null.
    /// </summary>
    public static void InitData()
    {
        string EngTmp = string.Empty;
        string SpaTmp = string.Empty;

        // Dictionary.Add throws ArgumentException on a repeated key, so each number may be added
        // only once. The same text may still appear under several numbers, such as 0 and 25 or 2
        // and 6.
        textList = new Dictionary<int, LanguageTexts>();

        // Entries 0 to 12: start, timer, and win or lose messages.
        textList.Add(0, new LanguageTexts("Ready", "Listo"));
        textList.Add(1, new LanguageTexts("You Need", "Necesita"));
        textList.Add(2, new LanguageTexts("Your Time", "Su Tiempo"));
        textList.Add(3, new LanguageTexts("Time", "Tiempo"));
        textList.Add(4, new LanguageTexts("Select", "Seleccionar"));
        textList.Add(5, new LanguageTexts("in a row", "en una fila"));
        textList.Add(6, new LanguageTexts("Your Time", "Su Tiempo"));
        textList.Add(7, new LanguageTexts("Great Job!", "Buen Trabajo"));
        textList.Add(8, new LanguageTexts("Next", "Siguiente"));
        // Entries 9 and 10 are the two halves of one message and read around a number of seconds
        // placed between them.
        textList.Add(9, new LanguageTexts("You have won the game in ", "Ha ganado el juego en"));
        textList.Add(10, new LanguageTexts("seconds. Click on Next to Play again.", "segundos. Toque Siguiente para volver a jugar."));
        textList.Add(11, new LanguageTexts("You have lost the game.", "Ha perdido el juego."));
        textList.Add(12, new LanguageTexts("Click on Next to try again!", "Haga click en Siguiente para volver a intentarlo!"));

        // Entries 13 to 24: menu labels, level names and an unlock offer.
        textList.Add(13, new LanguageTexts("Keeping your brain razor sharp.", "Manteniendo su cerebro bien afilado."));
        textList.Add(14, new LanguageTexts("Profile", "Perfil"));
        textList.Add(15, new LanguageTexts("Settings", "Ajustes"));
        textList.Add(16, new LanguageTexts("Leaderboard", "Clasificación"));
        textList.Add(17, new LanguageTexts("Help", "Ayuda"));
        textList.Add(18, new LanguageTexts("About", "Acerca de"));
        textList.Add(19, new LanguageTexts("Sound FX : ", "Sonar FX:"));
        textList.Add(20, new LanguageTexts("Replay", "Replay"));
        textList.Add(21, new LanguageTexts("Select Level", "Selecciona el Nivel"));
        textList.Add(22, new LanguageTexts("Easy ", "Fácil"));
        textList.Add(23, new LanguageTexts("Brainiac", "Brainiac"));
        textList.Add(24, new LanguageTexts("Unlock for free, just watch a short video advertisement", "Desbloquear gratis, simplemente ver el siguiente video"));

        // Entries 25 to 34: retry and score texts; 30 and 31 likewise surround a points value.
        textList.Add(25, new LanguageTexts("Ready", "Listo"));
        textList.Add(26, new LanguageTexts("You failed, Try again.", "Usted falló, vuelva a intentarlo"));
        textList.Add(27, new LanguageTexts("Retry", "Reintentar"));
        textList.Add(28, new LanguageTexts("Points", "Puntos"));
        textList.Add(29, new LanguageTexts("Accuracy", "Precisión"));
        textList.Add(30, new LanguageTexts("You got all of the sequences correct, you earned", "Usted sacó todas las secuencias correctas, usted ganó"));


        textList.Add(31, new LanguageTexts("points. You earned the next level.", "puntos. Usted pasó al siguiente nivel."));
        textList.Add(32, new LanguageTexts("Next Level", "Siguiente Nivel"));
        textList.Add(33, new LanguageTexts("Unlock for free, just watch a short video advertiesment", "Desbloquee gratis, solo vea un breve anuncio de video"));
        textList.Add(34, new LanguageTexts("Go", "Go"));

        // Entries 35 to 42: language choice and login state.
        textList.Add(35, new LanguageTexts("Language:", "Idioma:"));
        textList.Add(36, new LanguageTexts("English", "Inglés"));
        textList.Add(37, new LanguageTexts("Spanish", "Español"));
        textList.Add(38, new LanguageTexts("You are logged in as : ", "Has iniciado sesión como "));
        textList.Add(39, new LanguageTexts("Login", "Iniciar sesión"));
        textList.Add(40, new LanguageTexts("Register", "Registro"));
        textList.Add(41, new LanguageTexts("You are not logged in", "No ha iniciado sesión."));
        textList.Add(42, new LanguageTexts("Logout", "Cerrar Sesión"));

        // Entries 43 to 49: password reset, sound and music labels, and tap-to-play prompts; 48
        // and 49 surround a time in seconds.
        textList.Add(43, new LanguageTexts("Reset Password", "Restablecer la Contraseña"));
        textList.Add(44, new LanguageTexts("Sound FX:", "Sonido FX:"));
        textList.Add(45, new LanguageTexts("Music FX: ", "Música FX:"));
        textList.Add(46, new LanguageTexts("Tap to play", "Toque para jugar"));
        textList.Add(47, new LanguageTexts("Tap to play again!", "Toca para volver a jugar!"));
        textList.Add(48, new LanguageTexts("Tap to play again. You have completed the game in", "Toca para volver a jugar. Ha completado el juego en cuestión de"));
        textList.Add(49, new LanguageTexts("seconds.", "segundos."));

        // Entries 50 to 55 are sentence fragments about coins and the pot, completed by numbers
        // the caller inserts.
        textList.Add(50, new LanguageTexts("You could not achieve", "No pudiste conseguir"));
        textList.Add(51, new LanguageTexts("coins", "monedas"));
        textList.Add(52, new LanguageTexts("Tap to try again.", "Toque para volver a intentarlo."));
        textList.Add(53, new LanguageTexts("You scored", "Usted anotó"));
        textList.Add(54, new LanguageTexts("in your pot.", "en su olla."));
        textList.Add(55, new LanguageTexts("Your pot has got", "Su bote tiene"));

        // Entries 56 and 57: time-out and shape selection prompts.
        textList.Add(56, new LanguageTexts("The time is over", "Se acabó el tiempo"));
        textList.Add(57, new LanguageTexts("Select the shapes below", "Seleccione las figuras de abajo"));

        // Entries 58 to 63 are upper-case game titles and level names. Entries 84 to 86 give the
        // same titles in mixed case, with different Spanish wording.
        textList.Add(58, new LanguageTexts("MEMORY BOX", "CAJA DE MEMORIA"));
        textList.Add(59, new LanguageTexts("TREASURE POT", "TESORO POT"));
        textList.Add(60, new LanguageTexts("FRUIT DROP", "GOTA DE FRUTAS"));
        textList.Add(61, new LanguageTexts("EASY", "FÁCIL"));
        textList.Add(62, new LanguageTexts("BRANIAC", "BRAINIAC"));
        textList.Add(63, new LanguageTexts("POINTS", "PUNTOS"));

        // Entries 64 to 69: leaderboard column headings and time units; 67 and 69 are the plural
        // and singular forms.
        textList.Add(64, new LanguageTexts("Age Group Rank", "Edad grupo de lideres"));
        textList.Add(65, new LanguageTexts("Overall Rank", "Clasificación General"));
        textList.Add(66, new LanguageTexts("AVG TIME", "Tiempo PRM"));
        textList.Add(67, new LanguageTexts("Secs", "Seg"));
        textList.Add(68, new LanguageTexts("ACCURACY%", "EXACTITUD%"));
        textList.Add(69, new LanguageTexts("Sec", " Seg"));

        // Entries 70 to 72: choices about logging in.
        textList.Add(70, new LanguageTexts("Do not show again.", "No mostrar de nuevo."));
        textList.Add(71, new LanguageTexts("Continue without logging in.", "Continuar sin iniciar session."));
        textList.Add(72, new LanguageTexts("Login with existing account", "Acceda con su cuenta actual"));
                                         
        // Entries 73 to 83: form labels and login notices.
        textList.Add(73, new LanguageTexts("Privacy Policy", "Política de Privacidad"));
        textList.Add(74, new LanguageTexts("Day", "Dia"));
        textList.Add(75, new LanguageTexts("Year", "Año"));
        textList.Add(76, new LanguageTexts("Select Month", "Seleccione Mes"));
        textList.Add(77, new LanguageTexts("Birthday:", "Cumpleaños:"));
        textList.Add(78, new LanguageTexts("Password:", "Clave:"));
        textList.Add(79, new LanguageTexts("Username:", "Nombre de usuario:"));
        // Entry 80 is long, so its two texts are built in the temporaries before being added.
        EngTmp = "You are not logged in, please login or create an account. If you are not logged in score data will not be saved.";
        SpaTmp = "No ha iniciado sesión, por favor iniciar sesión o crear una cuenta. La puntuación no será grabada si no inicia la sesión.";
        textList.Add(80, new LanguageTexts(EngTmp, SpaTmp));
        textList.Add(81, new LanguageTexts("Forget Password?", "¿ Olvidó su contraseña?"));
        textList.Add(82, new LanguageTexts("Lets check your answer now...", "Vamos a comprobar su respuesta ahora ..."));
        textList.Add(83, new LanguageTexts("Settings", "Ajustes"));

        // Entries 84 to 97: mixed-case titles, leaderboard headings and follow or about labels.
        // There is no entry 95, so TransLate(95) throws KeyNotFoundException.
        textList.Add(84, new LanguageTexts("Memory Box", "Buzón de Memoria"));           
        textList.Add(85, new LanguageTexts("Treasure Pot", "Tesoro Pot"));               
        textList.Add(86, new LanguageTexts("Fruit Drop", "FruitDrop"));  
        textList.Add(87, new LanguageTexts("Age Groups", "Grupos de edad"));
        textList.Add(88, new LanguageTexts("Accuracy Leaderboard", "Precisión tabla de posiciones"));
        textList.Add(89, new LanguageTexts("Points LeaderBoard", "puntos de clasificación"));
        textList.Add(90, new LanguageTexts(" Best in age group", "Mejor en grupo de edad"));
        textList.Add(91, new LanguageTexts("All age Groups", "Todos los grupos de edad"));
        textList.Add(92, new LanguageTexts("Best in group", "Mejor en el grupo"));
        textList.Add(93, new LanguageTexts("Ready...", "Listo..."));
        textList.Add(94, new LanguageTexts("You are logged in successfully.", "Usted está en el sistema con éxito."));
        textList.Add(96, new LanguageTexts("Follow Us", "Síganos"));               
        textList.Add(97, new LanguageTexts("About", "Acerca de"));               
                                                               
        // Entries 98 to 111: registration checks and repeated labels. Some reuse earlier English
        // under new numbers with different Spanish (74 and 107, 71 and 111), so choose a number by
        // the Spanish it shows as well as its English.
        textList.Add(98, new LanguageTexts("Select a user name", "Seleccione un nombre de usuario"));
        textList.Add(99, new LanguageTexts("Please select a valid email.", "Por favor, seleccione un correo electrónico válido."));
        textList.Add(100, new LanguageTexts("Please select a password.", "Por favor, seleccione una contraseña."));
        textList.Add(101, new LanguageTexts("Please select date of birth.", "Por favor, seleccione la fecha de nacimiento."));
        textList.Add(102, new LanguageTexts("email address is invalid.", "Dirección de correo electrónico es inválida."));
        textList.Add(103, new LanguageTexts("Please fill all the data", "Rellene todos los datos"));
        textList.Add(104, new LanguageTexts("Check your internet connection.", "Comprueba tu conexión a Internet."));
        textList.Add(105, new LanguageTexts("Register failed.", "Registro falló."));
        textList.Add(106, new LanguageTexts("You are registered successfully.", "Usted está registrado correctamente."));
        textList.Add(107, new LanguageTexts("Day", "Día"));
        textList.Add(108, new LanguageTexts("Year", "Año"));
        textList.Add(109, new LanguageTexts("Select Month", "Seleccione Mes"));
        textList.Add(110, new LanguageTexts("Login with existing account", "Acceda con su cuenta actual"));
        textList.Add(111, new LanguageTexts("Continue without logging in.", "Continuar sin iniciar sesión."));

        // Entries 112 and 113: age group caption and a loading message.
        textList.Add(112, new LanguageTexts("Your age group", "Su grupo de edad"));
        textList.Add(113, new LanguageTexts("Loading...", "Cargando..."));

        // Entries 114 to 120: email and back labels and account errors. 116 and 120 repeat the
        // English of 39 and 40, and 120 differs in Spanish.
        textList.Add(114, new LanguageTexts("email", "correo electrónico"));
        textList.Add(115, new LanguageTexts("Back", "atrás"));
        textList.Add(116, new LanguageTexts("Login", "Iniciar sesión"));
        textList.Add(117, new LanguageTexts("E-mail is already registered.", "E-mail ya está registrado."));
        textList.Add(118, new LanguageTexts("Unknown error.", "Error desconocido."));
        textList.Add(119, new LanguageTexts("Please check your internet connection.", "Por favor revise su conexion a internet."));
        textList.Add(120, new LanguageTexts("Register", "Registrese"));

        // Entries 121 to 124: username, date of birth and sign-in validation messages.
        textList.Add(121, new LanguageTexts("Spaces are not allowed in user name.", "No se permiten espacios en el nombre de usuario."));
        textList.Add(122, new LanguageTexts("The user name is already taken.", "El nombre de usuario ya está en uso."));
        textList.Add(123, new LanguageTexts("DOB is not valid.", "DOB esta nota válida."));
        textList.Add(124, new LanguageTexts("Please enter valid email and password.", "Por favor, introduzca el correo electrónico y una contraseña válidos."));

        // Entries 125 to 129: password change and email fields.
        textList.Add(125, new LanguageTexts("Enter current password", "Introducir la contraseña actual"));
        textList.Add(126, new LanguageTexts("Enter new password", "Introduzca nueva contraseña"));
        textList.Add(127, new LanguageTexts("Confirm new Password", "Confirmar nueva contraseña"));
        textList.Add(128, new LanguageTexts("Enter e-mail", "Correo electrónico"));
        textList.Add(129, new LanguageTexts("E-mail", "Correo electrónico"));

        // Entries 130 to 134: language choice, submit, password errors and the recovery notice.
        textList.Add(130, new LanguageTexts("Choose language", "Elige lengua."));
        textList.Add(131, new LanguageTexts("Submit", "Enviar"));
        textList.Add(132, new LanguageTexts("Current Password is Incorrect", "La contraseña es incorrecta"));
        textList.Add(133, new LanguageTexts("New password and confirm password does not match", "Nueva contraseña y confirmación de contraseña no coincide"));
        textList.Add(134, new LanguageTexts("Please check your email to recover your password", "Por favor revise su correo electrónico para recuperar su contraseña."));

        // Entries 135 to 142 are the highest keys. A new text needs a number above 142 or the free
        // slot 95.
        textList.Add(135, new LanguageTexts("Points", "Puntos"));
        textList.Add(136, new LanguageTexts("Avg time leaderboard", "Tiempo PRM Clasificación"));
        textList.Add(137, new LanguageTexts("Month", "Mes"));
        textList.Add(138, new LanguageTexts("You are not logged in, please login or create an account.", "No ha iniciado sesión, por favor iniciar sesión o crear una cuenta."));

        textList.Add(139, new LanguageTexts("Age group", "grupo de edad"));
        textList.Add(140, new LanguageTexts("Years", "Años"));
        textList.Add(141, new LanguageTexts("Games", "Juegos"));
        textList.Add(142, new LanguageTexts("Reset", "Reiniciar"));
    }

    /// <summary>
    /// Sets the Text component on g. g must have one, or GetComponent returns null and the
    /// assignment throws NullReferenceException. An index not in the table throws
    /// KeyNotFoundException.
    /// </summary>
    public static void TransLate(GameObject g, int txtindex)
    {
        if (textList == null) { InitData(); }
        // The language is read now, so the label keeps its old language until this is called
        // again.
        g.GetComponent<Text>().text = textList[txtindex].GetLanguageText();
    }

    /// <summary>
    /// Same language rule as GetLanguageText, applied to a pair passed in directly with no table
    /// lookup.
    /// </summary>
    public static string TXT(string engtxt, string spanishtxt)
    {
        if (Settings.Language == "en")
            return engtxt;
        else return spanishtxt;
    }


    /// <summary>
    /// String-returning form of the lookup, with the same lazy setup and the same exception for
    /// unknown indices.
    /// </summary>
    public static string TransLate(int txtindex)
    {
        if (textList == null) { InitData(); }
        return textList[txtindex].GetLanguageText();
    }
}
