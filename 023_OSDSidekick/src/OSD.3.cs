using GBT_Comm_Fun;
using Monitor_Comm_Lib;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;
using System.Reflection.Emit;
using System.Runtime.Remoting.Messaging;
using System.ServiceProcess;
using System.Security.Policy;
using System.Security.Principal;
using System.Threading;
using static OSDSidekick.OSD;

namespace OSDSidekick
{
    public partial class OSD : IGBT_UWP_Capability_interface
    {
        /// <summary>
        /// Labels are looked up by position, not by key. Every language array must keep the same
        /// length and order: 84 entries, indices 0 to 83. The //N markers give the first index of
        /// each group. To add a label, append it at the same index in all nine arrays. Inserting
        /// one mid-array shifts every later index and mislabels the entries after it.
        /// </summary>
        public static string[] Eng= { 
            //0
            "ON",
            "OFF",
            "Friendly",
            "Aim Stabilizer",
            "Black Equalizer",
            "Low Blue Light",
            "Volume",
            "Input",
            "Contrast",
            "Brightness",
            "Picture Mode",
            //11
            "KVM+",
            "Left-Top",
            "Right-Top",
            "Left-Bottom",
            "Right-Bottom",
            //16
            "Small","Medium","Large",
            //19
            "Very High","High","Medium","Low","Very Low",
            //24
            "Standard","FPS","RTS/RPG","Movie","Reader","sRGB",
            //30
            "Custom 1","Custom 2","Custom 3","Off","Smart OD","Picture Quality","Balanced","Speed",
            //38
            "Cool","Normal","Warm",
            //41
            "Brightness +","Brightness -","Contrast +","Contrast -","Black Equalizer +",
            "Black Equalizer -","AIM Stabilizer (ON/OFF)","Crosshair (ON/OFF)",
	        "Refresh Rate (ON/OFF)","Counter (OFF)","Counter (-)","Counter (Start/+)",
	        //52
            "Timer (OFF)","Timer (Pause/Continue)","Timer (Start/Reset)","Dashboard (ON/OFF)",
	        "Picture Mode (FPS)","Picture Mode (RTS/RPG)",
	        "Picture Mode (Movie)","Picture Mode (Reader)","Picture Mode (Standard)",
	        "Picture Mode (sRGB)","ANC (ON/OFF)",
            //63
            "CrossImage 1","CrossImage 2","CrossImage 3","CrossImage 4",
            //67
            "Left-Top","Left-Center","Left-Bottom","Right-Top","Right-Center",
            "Right-Bottom","UP","DOWN",
            //75
            "Picture Mode (MOBA)","Picture Mode (RPG)",
            "Picture Mode (Racing)","MOBA","RPG","Racing","ECO","Custom",
            "Crosshair"
        };

        /// <summary>
        /// Same index layout as Eng. Entries left in English, such as "ON", "FPS" and "ECO", still
        /// fill their slot and must stay.
        /// </summary>
        public static string[] Fre={
            //0
            "ON",
            "OFF",
            "Automatique",
            "Stabilisateur de visée",
            "Egaliseur de noir",
            "Egaliseur de noir",
            "Volume",
            "Entrée",
            "Contraste",
            "Luminosité",
            "Mode d'image",
            //11
            "KVM+",
            "Haut-gauche",
            "Haut-droite",
            "Bas-gauche",
            "Bas-droite",
            //16
            "Petit","Moyen","Grand",
            //19
            "Très haut","Haut","Moyen","Faible","Très faible",
            //24
            "Standard","FPS","RTS/RPG","Film","Lecture","sRGB",
            //30
            "Personnalisé 1","Personnalisé 2","Personnalisé 3","Off","Smart OD","Qualité d'image",
            "Equilibré","Vitesse",
            //38
            "Froid","Normal","Chaud",
            //41
            "Luminosité +","Luminosité -","Contraste +","Contraste -","Egaliseur noir +",
            "Egaliseur noir -","Stabilisateur de visée (ON/OFF)","Réticule (ON/OFF)",
	        "Taux de rafraîchissement (ON/OFF)","Compteur (OFF)","Compteur (-)",
	        "Compteur (Démarrer/+)",
	        //52
            "Timer (OFF)","Timer (Pause/Continuer)","Timer (Démarrer/Réinitialiser)",
	        "Tableau de bord","Mode image (FPS)","Mode image (RTS/RPG)",
	        "Mode image (Film)","Mode image (Reader)","Mode image (Standard)",
	        "Mode image (sRGB)","ANC (ON/OFF)",
            //63
            "Image réticule 1","Image réticule 2","Image réticule 3","Image réticule 4",
            //67
            "Haut-gauche","Centre-gauche","Bas-gauche","Haut-Droite","Centre-Droite",
            "Bas-Droite","Haut","Bas",
            //75
            "Mode d'image (MOBA)","Mode d'image (RPG)",
            "Mode d'image (Course)","MOBA","RPG","Course","ECO","Personnalisé",
            "Réticule"
        };
        /// <summary>
        /// Same index layout as Eng. Some hotkey labels at 41 to 51 are still in English and must
        /// keep their positions.
        /// </summary>
        public static string[] Spa={
            //0
            "Encendido",
            "Apagado",
            "Amigable",
            "Aim Stabilizer",
            "Black Equalizer",
            "Luz azul baja",
            "Volumen",
            "Entrada",
            "Contraste",
            "Brillo",
            "Modo de imagen",
            //11
            "KVM+",
            "Parte superior izquierda",
            "Parte superior derecha",
            "Parte inferior izquierda",
            "Parte inferior derecha",
            //16
            "Pequeño","Medio","Largo",
            //19
            "Muy alto","Alto","Medio","Bajo","Muy bajo",
            //24
            "Estándar","FPS","RTS/RPG","Película","Lector","sRGB",
            //30
            "Personalizado 1","Personalizado 2","Personalizado 3","Apagado","Smart OD","Calidad de la imagen",
            "Equilibrado","Velocidad",
            //38
            "Fresco","Normal","Caliente",
            //41
            "Brillo +","Brillo -","Contraste +","Contrate -","Black Equalizer +",
            "Black Equalizer -","AIM Stabilizer (ON/OFF)","Crosshair (ON/OFF)",
	        "Refresh Rate (ON/OFF)","Contador (Off)","Contador (-)","Contador(Iniciar/+)",
	        //52
            "Temporizador (Off)","Temporizador (Pausar/Continuar)","Temporizador (Iniciar/Reiniciar)",
	        "Tablero de mandos (On/Off)","Modo de imagen (FPS)","Modo de imagen (RTS/RGB)",
	        "Modo de imagen (Película)","Modo de imagen (Lector)","Modo de imagen (Estándar)",
	        "Modo de imagen (sRGB)","ANC (ON/OFF)",
            //63
            "Imagen cruzada 1","Imagen cruzada 2","Imagen cruzada 3","Imagen cruzada 4",
            //67
            "Parte superior izquierda","Centro izquierda","Parte inferior izquierda",
            "Parte superior derecha","Centro derecha","Parte inferior derecha",
            "Arriba","Abajo",
            //75
            "Modo de imagen (MOBA)","Modo de imagen (RPG)",
            "Modo de imagen (Racing)","MOBA","RPG","Racing","ECO","Personalizado",
            "Crosshair"
        };
        /// <summary>
        /// Same index layout as Eng. Leading or extra spaces inside some strings are part of the
        /// text as stored. Trimming them changes what is displayed.
        /// </summary>
        public static string[] Rus={
            //0
            "Вкл.",
            "Выкл.",
            " Автоматически",
            "Стабилизация изображения",
            "Эквалайзер черного",
            "Уровень излучения синего",
            "Громкость",
            "Вход",
            "Контраст",
            "Яркость",
            "Видеорежим",
            //11
            "Настройки KVM",
            "Слева вверху",
            "Справа вверху",
            "Слева внизу",
            "Справа внизу",
            //16
            " Малый"," Средний","Большой",
            //19
            "Очень высокий","Высокий","Средний","Низкий","Очень низкий",
            //24
            "Стандартный","Режим FPS","Режим RTS/RPG","Режим Фильмы","Режим Чтение","Режим sRGB",
            //30
            "Шаблон перекрестия 1","Шаблон перекрестия 2","Шаблон перекрестия 3",
            "Выкл.","Виджет Smart OD","Качество изображения",
            "Баланс","Интенсивность",
            //38
            "Холоднее","Стандартная","Теплее",
            //41
            "Яркость +","Яркость -","Контраст +","Контраст -","Эквалайзер черного +",
            "Эквалайзер черного -","Стабилизация изображения (Вкл./Выкл.)",
            "Перекрестие (Вкл./Выкл.)","Частота обновления (Вкл./Выкл.)","Счетчик (Выкл.)",
	        "Счетчик (-)","Счетчик (Старт/+)",
	        //52
            "Таймер (Выкл.)","Таймер (Пауза/Продолжить)","Таймер   (Старт/Перезапустить)",
	        "Информационная панель (Вкл./Выкл.)","Видеорежим (FPS)","Видеорежим (RTS/RGB)",
	        "Видеорежим (Фильмы)","Видеорежим (Чтение)","Видеорежим (Стандартный)",
	        "Видеорежим (sRGB)","Функция шумоподавления (Вкл./Выкл.)",
            //63
            "Шаблон перекрестия 1","Шаблон перекрестия 2","Шаблон перекрестия 3","Шаблон перекрестия 4",
            //67
            "Слева вверху","Слева в центре","Слева внизу","Справа вверху","Справа в центре",
            "Справа внизу"," Вверх"," Вниз",
            //75
            "Видеорежим (MOBA)","Видеорежим (RPG)",
            "Видеорежим (Гонки)","MOBA","RPG","Гонки","ECO","Шаблон перекрестия",
            "Перекрестие"
        };
        /// <summary>
        /// Same index layout as Eng. English placeholders such as "Small" or "Cool" occupy their
        /// slots until translated.
        /// </summary>
        public static string[] Kor={
            //0
            "ON",
            "OFF",
            "자동",
            "에임 스테빌라이저",
            "이퀄라이저",
            "낮은 블루 라이트",
            "음량",
            "입력",
            "명암비",
            "밝기",
            "사진모드",
            //11
            "KVM 설정",
            "좌측-상단",
            "우측-상단",
            "좌측-하단",
            "우측-하단",
            //16
            "Small","Medium","Large",
            //19
            "매우 높음","높음","중간","낮음","매우 낮음",
            //24
            "기본모드","FPS모드","RTS/RPG모드","영화모드","읽기모드","sRGB모드",
            //30
            "Custom 1","Custom 2","Custom 3","Off","스마트 OD","화질 우선",
            "밸런스","속도 우선",
            //38
            "Cool","Normal","Warm",
            //41
            "밝기 +","밝기 -","명암비 +","명암비 -","블랙 이퀄라이저 +",
            "블랙 이퀄라이저 -","에임 스테빌라이저 (ON/OFF)","크로스헤어 (ON/OFF)",
	        "주사율 (ON/OFF)","카운터 (OFF)","카운터 (-)","카운터(Start/ +)",
	        //52
            "타이머 (OFF)","타이머 (일시정지/재생)","타이머(시작/리셋)","대쉬보드 (ON/OFF)",
	        "사진 모드 (FPS)","사진 모드 (RTS/RPG)",
	        "사진 모드 (영화)","사진 모드 (리더)","사진 모드 (스탠다드)",
	        "사진 모드 (sRGB)","ANC (ON/OFF)",
            //63
            "CrossImage 1","CrossImage 2","CrossImage 3","CrossImage 4",
            //67
            "좌측-상단","좌측-중앙","좌측-하단","우측-상단","우측-중앙","우측-하단","위","아래",
            //75
            "사진모드(MOBA)","사진모드(RPG)",
            "사진모드(Racing)","MOBA","RPG","Racing","ECO","Custom",
            "크로스헤어"
        };
        /// <summary>
        /// Same index layout as Eng.
        /// </summary>
        public static string[] Gemem={
            //0
            "An",
            "Aus",
            "Freundlich",
            "Aim Stabilisator",
            "Black Equalizer",
            "Geringes Blaulicht",
            "Lautstärke",
            "Eingang",
            "Kontrast",
            "Helligkeit",
            "Bildmodus",
            //11
            "KVM+",
            "Links-oben",
            "Rechts-oben",
            "Links-unten",
            "Rechts-unten",
            //16
            "Klein","Mittel","Groß",
            //19
            "Sehr hoch","Hoch","Mittel","Gering","Sehr gering",
            //24
            "Standard","FPS","RTS/RPG","Film","Lesen","sRGB",
            //30
            "Custom 1","Custom 2","Custom 3","Aus","Smart OD","Bildqualität",
            "Ausgewogen","Geschwindigkeit",
            //38
            "Kalt","Normal","Warm",
            //41
            "Helligkeit +","Helligkeit -","Kontrast +","Kontrast -","Black Equalizer +",
            "Black Equalizer -","Aim Stabilisator (An/Aus)","Fadenkreuz (An/Aus)",
	        "Wiederholrate (An/Aus)","Counter (Aus)","Counter (-)","Counter (Start/+)",
	        //52
            "Timer (Aus)","Timer (Pause/Fortsetzen)","Timer (Start/Reset)",
	        "Dashboard (An/Aus)","Bildmodus (FPS)","Bildmodus (RTS/RPG)",
	        "Bildmodus (Film)","Bildmodus (Lesen)","Bildmodus (Standard)",
	        "Bildmodus (sRGB)","ANC (An/Aus)",
            //63
            "CrossImage 1","CrossImage 2","CrossImage 3","CrossImage 4",
            //67
            "Links-oben","Links-Mitte","Links-unten","Rechts-oben","Rechts-Mitte",
            "Rechts-unten","Hoch","Runter",
            //75
            "Bildmodus(MOBA)","Bildmodus(RPG)",
            "Bildmodus(Racing)","MOBA","RPG","Racing","ECO","Custom",
            "Fadenkreuz"
        };

        /// <summary>
        /// Same index layout as Eng.
        /// </summary>
        public static string[] Jpn={
            //0
            "ON",
            "OFF",
            "Friendly",
            "エイムスタビライザー",
            "ブラックイコライザー",
            "低ブルーライト",
            "音量",
            "入力",
            "コントラスト",
            "明るさ",
            "画像モード",
            //11
            "KVM 設定",
            "左上",
            "右上",
            "左下",
            "右下",
            //16
            "小","中","大",
            //19
            "最高","高","中","低","最低",
            //24
            "標準","FPS","RTS/RPG","映画","リーダー","sRGB",
            //30
            "カスタム 1","カスタム 2","カスタム 3","Off","自動","画質優先",
            "バランス","速度優先",
            //38
            "冷色","標準","暖色",
            //41
            "明るさ +","明るさ -","コントラスト +","コントラスト -","ブラックイコライザー +",
            "ブラックイコライザー -","エイムスタビライザー (ON/OFF)","クロスヘア (ON/OFF)",
	        "リフレッシュレート (ON/OFF)","カウンター (OFF)","カウンター (-)","カウンター (開始/+)",
	        //52
            "タイマー (OFF)","タイマー (一時停止/続行)","ゲームタイマー(開始/リセット)",
	        "ダッシュボード (ON/OFF)","画像モード (FPS)","画像モード (RTS/RGB)",
	        "画像モード (映画)","画像モード (リーダー)","画像モード (標準)",
	        "画像モード (sRGB)","ANC (ON/OFF)",
            //63
            "クロスイメージ 1","クロスイメージ 2","クロスイメージ 3","クロスイメージ 4",
            //67
            "左上","左中央","左下","右上","右中央","右下","上","下",
            //75
            "画像モード(MOBA)","画像モード(RPG)",
            "画像モード(Racing)","MOBA","RPG","Racing","ECO","カスタム",
            "クロスヘア"
        };

        /// <summary>
        /// Same index layout as Eng. This holds traditional Chinese; the simplified set is in Chs.
        /// </summary>
        public static string[] Cht={
            //0
            "開",
            "關",
            "自動",
            "穩定瞄準功能",
            "黑平衡",
            "低藍光",
            "音量",
            "輸入",
            "對比",
            "亮度",
            "影像模式",
            //11
            "KVM設定",
            "左上",
            "右上",
            "左下",
            "右下",
            //16
            "小","中","大",
            //19
            "超高","高","中","低","超低",
            //24
            "預設模式","FPS 模式","RTS/RPG 模式","電影模式","閱讀模式","sRGB 模式",
            //30
            "使用者模式 1","使用者模式 2","使用者模式 3","關","自動","畫質優先",
            "平衡優先","速度優先",
            //38
            "冷色調","標準","暖色調",
            //41
            "亮度增加","亮度減少","對比增加","對比減少","黑平衡增加",
            "黑平衡減少","穩定瞄準功能 (開/關)","準心 (開/關)",
	        "更新頻率 (開/關)","計數器 (關)","計數器 (減少)","計數器 (開始/增加)",
	        //52
            "計時器 (關)","計時器 (暫停/繼續)","計時器 (啟動/重置)","系統資訊窗 (開/關)",
            "影像模式 (FPS)","影像模式 (RTS/RGB)",
	        "影像模式 (電影)","影像模式 (閱讀)","影像模式 (標準)",
	        "影像模式 (sRGB)","抗噪功能 (開/關)",
            //63
            "準心圖樣 1","準心圖樣 2","準心圖樣 3","準心圖樣 4",
            //67
            "左上","左","左下","右上","右","右下","上","下",
            //75
            "影像模式 (MOBA)","影像模式 (RPG)",
            "影像模式 (Racing)","MOBA 模式","RPG 模式","競速模式","ECO 模式","使用者模式",
            "準心"
        };
        /// <summary>
        /// Same index layout as Eng. This holds simplified Chinese; the traditional set is in Cht.
        /// </summary>
        public static string[] Chs={
            //0
            "开",
            "关",
            "自動",
            "稳定瞄准功能",
            "黑平衡",
            "低蓝光",
            "音量",
            "输入",
            "对比",
            "亮度",
            "影像模式",
            //11
            "KVM设定",
            "左上",
            "右上",
            "左下",
            "右下",
            //16
            "小","中","大",
            //19
            "超高","高","中","低","超低",
            //24
            "默认模式","FPS 模式","RTS/RPG 模式","电影模式","阅读模式","sRGB 模式",
            //30
            "用户模式 1","用户模式 2","用户模式 3","关","自动","画质优先",
            "平衡优先","速度优先",
            //38
            "冷色调","标准","暖色调",
            //41
            "亮度增加","亮度减少","对比增加","对比减少","黑平衡增加",
            "黑平衡减少","稳定瞄准功能 (开/关)","准心 (开/关)",
	        "更新频率 (开/关)","计数器 (关)","计数器 (减少)","计数器 (开始/增加)",
	        //52
            "定时器 (关)","定时器 (暂停/继续)","定时器 (启动/重置)","系统信息窗 (开/关)",
            "影像模式 (FPS)","影像模式 (RTS/RGB)",
	        "影像模式 (电影)","影像模式 (阅读)","像模式 (标准)",
	        "影像模式 (sRGB)","抗噪功能 (开/关)",
            //63
            "准心图样 1","准心图样 2","准心图样 3","准心图样 4",
            //67
            "左上","左","左下","右上","右","右下","上","下",
            //75
            "影像模式 (MOBA)","影像模式 (RPG)",
            "影像模式 (Racing)","MOBA 模式","RPG 模式","竞速模式","ECO 模式","用户模式",
            "准心"
        };

        /// <summary>
        /// Handler signature for monitor events. It receives the whole list of MonitorItem entries,
        /// not a single item.
        /// </summary>
        public delegate void DDC_EventPrototype(List<MonitorItem> ddc_en);

        /// <summary>
        /// Value type: a new or default instance has every field at 0. Copies made on assignment or
        /// when passed by value are independent, so changing a copy leaves the original unchanged.
        /// </summary>
        public struct Event_Switch
        {
            /// <summary>
            /// The fields are plain ints with no range check here. Their meaning comes only from
            /// the code that reads and writes them.
            /// </summary>
            public int sRGB_Not;
            public int sRGB_FreeSync;
            public int sRGB_ColorVib;
            public int Standard_Brightness;
            public int Standard_Contrast;
            /// <summary>
            /// Starts at 0 in a default instance, like every other field.
            /// </summary>
            public int init_en;
        }

        /// <summary>
        /// Value type describing one firmware update step. Because it is copied on assignment, a
        /// handler that edits its copy does not change the sender's value. A default instance has
        /// null strings and zero ints.
        /// </summary>
        public struct Update_args
        {
            /// <summary>
            /// No bounds are enforced here. Any int, including negative values, can be stored.
            /// </summary>
            public int update_index;
            /// <summary>
            /// Null in a default instance, so check it before use.
            /// </summary>
            public string Update_model;
            /// <summary>
            /// Null in a default instance, so check it before use.
            /// </summary>
            public string Update_file_name;
            public int MapWeb_ID;
            /// <summary>
            /// Plain int with no fixed set of values in this type.
            /// </summary>
            public int status;
        }

        /// <summary>
        /// Callback carrying a received command as one string. The string is passed as received,
        /// with no parsing at this level.
        /// </summary>
        public delegate void RecivedCommandDelegate(string str);

    }
}
