/*
 * Sends one HTML email through SMTP and reports the outcome as a status string rather than an
 * exception. Send fills a MailMessage and can attach a file. It reads the SMTP host and port from
 * the ini settings, falling back to defaults, and logs in with the given mailbox and password. Any
 * failure during building or sending is caught and returned as a message.
 */
using System;
using System.Net.Mail;
using System.Net;
using System.Net.Mime;
using System.IO;


namespace 会员管理系统.Class
{

    class sendMail
    {
        
        public sendMail()
        {}
        public string Send(MailAddress MessageFrom,string MessageTo,string MessageSubject, string MessageBody,string SUpFile,string mail,string pass)
        {
            try
            {
                MailMessage se = new MailMessage();
                se.From = MessageFrom;
                se.To.Add(MessageTo);
                se.Subject = MessageSubject;
                se.Body = MessageBody;
                // Only an empty string skips the attachment. Any other value is treated as a file
                // path.
                if (SUpFile != "")
                {
                    Attachment attachment = new Attachment(SUpFile, MediaTypeNames.Application.Octet);
                    ContentDisposition disposition = attachment.ContentDisposition;
                    // Copies the file system's creation, write and access times into the
                    // attachment's Content-Disposition header.
                    disposition.CreationDate = File.GetCreationTime(SUpFile);
                    disposition.ModificationDate = File.GetLastWriteTime(SUpFile);
                    disposition.ReadDate = File.GetLastAccessTime(SUpFile);
                    //添加一个附件
                    se.Attachments.Add(attachment);
                }
                se.IsBodyHtml = true;
                se.Priority = MailPriority.Normal;
                SmtpClient sc = new SmtpClient();
                sc.Host = SetIni.ReadString("mail", "smtp_host", "smtp.qq.com"); //指定发送邮件的服务器  
                // A non-numeric port setting throws here, and the catch below returns that error
                // as text.
                sc.Port = int.Parse(SetIni.ReadString("mail", "smtp_port", "25"));
                NetworkCredential basicAuthenticationInfo = new NetworkCredential(mail, pass);
                sc.Credentials = basicAuthenticationInfo;//指定登录服务器的用户名和密码  
                sc.EnableSsl = true;//用 STARTTLS 加密连接, 保护用户名和密码
                // The using blocks dispose the message, including its attachment's file handle,
                // and the client once Send returns.
                using (se) using (sc) sc.Send(se);
                
            }
            catch(Exception ee)
            {

                return "上传数据到邮箱:" + ee.Message ;
            }
            return "上传数据到邮箱成功";
        }
    }
}
