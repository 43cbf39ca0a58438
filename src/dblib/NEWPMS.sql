-- NEWPMS 資料庫（run.sh 以 postgres 使用者執行）
CREATE ROLE newpms LOGIN PASSWORD 'newpms';
CREATE DATABASE "NEWPMS" OWNER newpms ENCODING 'UTF8' TEMPLATE template0;
\connect "NEWPMS"
SET ROLE newpms;
CREATE TABLE "SYS_userdat" (
    "MsgId" serial PRIMARY KEY,
    "USER_ID" text NOT NULL,
    "USER_PASSWD" text NOT NULL,
    "USER_NAME" text,
    "USER_DEPT" text,
    "USER_MEMO" text,
    "USER_PREM" integer,
    "CREATE_ID" text,
    "CREATE_DT" timestamp,
    "NO_STORE" text,
    "CANCEL" text
);
-- 密碼為 mainfunc.GetCAPTCHA（鍵 YOUR_CAPTCHA_PUBLIC_KEY）之結果：admin/admin123、olduser/old123
INSERT INTO "SYS_userdat" ("USER_ID", "USER_PASSWD", "USER_NAME", "USER_DEPT", "USER_MEMO", "USER_PREM", "CREATE_ID", "CREATE_DT", "NO_STORE", "CANCEL") VALUES
    ('admin', 'yTklsA2KOzBTgf0iAyKdLYsf+UK4ZIsh7di6DlZqzp8=', '系統管理員', '資訊部', '啟用中', 1, 'admin', '2020-01-02 08:30:00', '001', 'N'),
    ('olduser', 'zwGKAw+ioL0RB3n2GS5398Nryous+IXPC6arjIMukrg=', '離職人員', '業務部', '已停用', 3, 'admin', '2020-01-03 09:00:00', '002', 'Y');
